/*
 * Blend system that marks itself ready whenever any variable changes.
 */
using UnityEngine;
using RogoDigital.Lipsync;

public class BonesOnlyBlendSystem : BlendSystem {


	public override void OnVariableChanged() {
		isReady = true;
	}
}
