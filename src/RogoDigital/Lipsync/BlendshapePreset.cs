/*
 * Deprecated asset type that keeps lists of phoneme and emotion shapes; the Obsolete attribute
 * makes the compiler warn wherever it is still used.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace RogoDigital.Lipsync {
	[Obsolete("BlendshapePresets have been deprecated in favour of the new LipSyncPreset class in LipSync Pro 1.0.")]
	public class BlendshapePreset : ScriptableObject {
		[SerializeField]
		public List<PhonemeShape> phonemeShapes;
		[SerializeField]
		public List<EmotionShape> emotionShapes;
	}
}
