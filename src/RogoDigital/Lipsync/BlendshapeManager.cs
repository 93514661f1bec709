/*
 * Stores named composite blend shapes, each spread across several renderer blend shape slots.
 */
using UnityEngine;
using System;
using RogoDigital.Lipsync;

namespace RogoDigital.Lipsync {
	[Serializable]
	public class BlendshapeManager : MonoBehaviour {
		[HideInInspector]
		public AdvancedBlendshapeBlendSystem blendSystem;

		[Serializable]
		public struct BlendShapeMapping {
			public SkinnedMeshRenderer skinnedMeshRenderer;
			/// <summary>
			/// Index into that renderer's own blend shape list.
			/// </summary>
			public int blendShapeIndex;
		}


		[Serializable]
		public struct AdvancedBlendShape {
			public string name;
			public BlendShapeMapping[] mappings;
		}

		[Space]
		public AdvancedBlendShape[] blendShapes = new AdvancedBlendShape[0];
	}
}
