/*
 * Shape tagged with an emotion name; its constructor starts with empty blend shape, weight and
 * bone lists.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace RogoDigital.Lipsync {
	[Serializable]
	public class EmotionShape : Shape {
		[SerializeField]
		public string emotion;

		public EmotionShape(string eEmotion) {
			emotion = eEmotion;
			blendShapes = new List<int>();
			weights = new List<float>();
			bones = new List<BoneShape>();
		}
	}
}
