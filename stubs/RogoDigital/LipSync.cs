// Stand-in for the LipSync types that src/RogoDigital and the presenter use but the first commit
// lacks: LipSync, LipSyncData, the blend systems and the shapes. Playing records the clip and runs
// for its length; nothing moves a face. Not the library's code.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace RogoDigital.Lipsync
{
	public class LipSyncData : ScriptableObject
	{
		public float length;
	}

	public class LipSync : MonoBehaviour
	{
		public List<EmotionShape> emotions = new List<EmotionShape>();
		public LipSyncData playing { get; private set; }
		float startedAt;

		public bool IsPlaying { get { return playing != null; } }

		public void Play(LipSyncData data)
		{
			playing = data;
			startedAt = Time.time;
			Debug.Log("LipSync plays " + data?.name);
		}

		void Update()
		{
			if (playing != null && Time.time - startedAt >= playing.length) playing = null;
		}
	}

	public class BlendSystem : MonoBehaviour
	{
		public bool isReady;
		public BlendSystemUser[] users;

		public void Register(BlendSystemUser user)
		{
			if (users == null || !users.Contains(user)) users = (users ?? new BlendSystemUser[0]).Append(user).ToArray();
		}

		public void Unregister(BlendSystemUser user)
		{
			if (users != null) users = users.Where(u => u != user).ToArray();
		}

		public virtual void OnVariableChanged() { }
	}

	public class AdvancedBlendshapeBlendSystem : BlendSystem { }
	public class SpriteBlendSystem : BlendSystem { }

	public class BoneShape
	{
		public Transform bone;
		public Vector3 endPosition;
		public Vector3 endRotation;

		public BoneShape(Transform bone, Vector3 endPosition, Vector3 endRotation)
		{
			this.bone = bone;
			this.endPosition = endPosition;
			this.endRotation = endRotation;
		}
	}

	public class Shape
	{
		public List<int> blendShapes;
		public List<float> weights;
		public List<BoneShape> bones;

		public bool HasBone(Transform bone) { return IndexOfBone(bone) >= 0; }
		public int IndexOfBone(Transform bone) { return bones.FindIndex(b => b.bone == bone); }
	}

	public class PhonemeShape : Shape { }
}
