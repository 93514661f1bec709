/*
 * Component holding the sprites a sprite blend system can use, plus named groups that each tie a
 * renderer to a default sprite.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using RogoDigital.Lipsync;

namespace RogoDigital.Lipsync {
	[Serializable]
	public class SpriteManager : MonoBehaviour {
		public SpriteBlendSystem blendSystem;
		[SerializeField]
		public List<Sprite> availableSprites = new List<Sprite>();
		[SerializeField]
		public List<SpriteGroup> groups = new List<SpriteGroup>();

		[Serializable]
		public class SpriteGroup {
			[SerializeField]
			public string groupName;
			[SerializeField]
			public SpriteRenderer spriteRenderer;
			[SerializeField]
			public Sprite defaultSprite;

			/// <summary>
			/// Only the name is set here; the renderer and the default sprite stay null until
			/// assigned.
			/// </summary>
			public SpriteGroup(string groupName) {
				this.groupName = groupName;
			}
		}
	}
}
