/*
 * Mixes a character's emotion shapes into one combined shape and keeps the mix weights rebalanced.
 * GetShape looks up each listed emotion on the character. It adds that emotion's blend shape
 * weights and bone offsets, each scaled by the mix weight, into a new shape named Mixed. SetWeight
 * changes one weight and rescales the others so that the remaining weight is shared in their old
 * proportions.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace RogoDigital.Lipsync {
	[Serializable]
	public class EmotionMixer {
		[Serializable]
		public struct EmotionComponent {
			public string emotion;
			public float weight;
			public EmotionComponent(string emotion, float weight) {
				this.emotion = emotion;
				this.weight = weight;
			}
		}

		[SerializeField]
		public List<EmotionComponent> emotions;

		public Color displayColor;

		public EmotionMixer() {
			emotions = new List<EmotionComponent>();
			displayColor = new Color(0, 0, 0);
		}

		public EmotionShape GetShape(LipSync character) {
			EmotionShape outputShape = new EmotionShape("Mixed");

			Dictionary<string, EmotionShape> emotionShapes = new Dictionary<string, EmotionShape>();

			// Duplicate emotion names on the character make Add throw.
			foreach (EmotionShape shape in character.emotions) {
				emotionShapes.Add(shape.emotion, shape);
			}

			for (int i = 0; i < emotions.Count; i++) {
				// Mix entries that name an emotion the character lacks are skipped.
				if(emotionShapes.ContainsKey(emotions[i].emotion)) {
					EmotionShape currentEmotion = emotionShapes[emotions[i].emotion];

					for (int j = 0; j < currentEmotion.blendShapes.Count; j++) {
						// Blend shapes shared by several emotions accumulate; for example, weights
						// 60 and 40 at mix 0.5 each give 50.
						if (outputShape.blendShapes.Contains(currentEmotion.blendShapes[j])) {
							outputShape.weights[outputShape.blendShapes.IndexOf(currentEmotion.blendShapes[j])] += currentEmotion.weights[j]*emotions[i].weight;
						} else {
							outputShape.blendShapes.Add(currentEmotion.blendShapes[j]);
							outputShape.weights.Add(currentEmotion.weights[j]*emotions[i].weight);
						}
					}

					for (int j = 0; j < currentEmotion.bones.Count; j++) {
						BoneShape bone = currentEmotion.bones[j];
						if (outputShape.HasBone(bone.bone)) {
							outputShape.bones[outputShape.IndexOfBone(bone.bone)].endPosition += bone.endPosition*emotions[i].weight;
							outputShape.bones[outputShape.IndexOfBone(bone.bone)].endRotation += bone.endRotation*emotions[i].weight;
						} else {
							outputShape.bones.Add(new BoneShape(bone.bone, bone.endPosition*emotions[i].weight, bone.endRotation*emotions[i].weight));
						}
					}
				}
			}

			return outputShape;
		}

		public void SetWeight(int index, float weight) {
			SetWeight(index, weight, false);
		}

		public void SetWeight(int index, float weight, bool bypassMinChecks) {
			if (!bypassMinChecks) {
				// Without the bypass, the requested weight is kept between 0.02 and 1.
				weight = Mathf.Clamp(weight, 0.02f, 1.0f);
			}
			float weightTotal = 0f;

			float[] currentWeights = new float[emotions.Count];

			// A lone emotion always gets weight 1, whatever was requested.
			if (emotions.Count == 1) {
				emotions[index] = new EmotionComponent(emotions[index].emotion, 1f);
				return;
			}
			for (int i = 0; i < emotions.Count; i++) {
				currentWeights[i] = emotions[i].weight;
				if (i != index) {
					weightTotal += emotions[i].weight;
				}
			}

			emotions[index] = new EmotionComponent(emotions[index].emotion, weight);

			// For example, if the others total 0.6 and this index goes from 0.4 to 0.7, then 0.3
			// remains to split among the others.
			float weightFreed = weightTotal - (weight - currentWeights[index]);
			
			for (int i = 0; i < emotions.Count; i++) {
				if (i != index) {
					float newWeight = weightFreed * (emotions[i].weight / weightTotal);

					if (newWeight > 0.02f || bypassMinChecks) {
						emotions[i] = new EmotionComponent(emotions[i].emotion, newWeight);
					} else {
						// If any other weight would fall to 0.02 or below, every weight is
						// restored from the snapshot and the whole change is abandoned.
						for (int j = 0; j < emotions.Count; j++) {
							emotions[j] = new EmotionComponent(emotions[j].emotion, currentWeights[j]);
						}
						break;
					}
				}
			}
		}
	}
}
