/*
 * Component that points at one blend system and unregisters itself from it when destroyed.
 */
using UnityEngine;

namespace RogoDigital.Lipsync {
	public class BlendSystemUser : MonoBehaviour {
		public BlendSystem blendSystem;

		protected void OnDestroy() {
			if (blendSystem != null) blendSystem.Unregister(this);
		}

		/// <summary>
		/// Unregisters this user from every BlendSystem on this GameObject whose users array
		/// contains it.
		/// </summary>
		protected void CleanUpBlendSystems() {
			BlendSystem[] systems = GetComponents<BlendSystem>();
			for (int i = 0; i < systems.Length; i++) {
				if (systems[i].users != null) {
					for (int j = 0; j < systems[i].users.Length; j++) {
						if (systems[i].users[j] == this) {
							systems[i].Unregister(this);
						}
					}
				}
			}
		}
	}
}
