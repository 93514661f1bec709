// Stand-in for the Vuforia engine: no camera and no tracking. The host says which VuMarks the
// camera sees (VuMarkManager.See); the runtime initialises when asked and the behaviour is switched
// on or off. Not Vuforia's code.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Vuforia
{
	public class TrackerManager
	{
		public static TrackerManager Instance { get; } = new TrackerManager();
		readonly StateManager stateManager = new StateManager();
		public StateManager GetStateManager() { return stateManager; }
	}

	public class StateManager
	{
		readonly VuMarkManager vuMarkManager = new VuMarkManager();
		public VuMarkManager GetVuMarkManager() { return vuMarkManager; }
	}

	public class VuMarkManager
	{
		static List<VuMarkBehaviour> seen = new List<VuMarkBehaviour>();

		static VuMarkManager() { Host.Resetting += () => See(); }

		/// <summary>Host side: the markers in view from now on (none clears them).</summary>
		public static void See(params int[] ids)
		{
			seen = ids.Select(id => new VuMarkBehaviour { VuMarkTarget = new VuMarkTarget { InstanceId = new InstanceId(id) } }).ToList();
		}

		public IEnumerable<VuMarkBehaviour> GetActiveBehaviours() { return seen.ToList(); }
	}

	public class VuMarkBehaviour
	{
		public VuMarkTarget VuMarkTarget { get; internal set; }
	}

	public class VuMarkTarget
	{
		public InstanceId InstanceId { get; internal set; }
	}

	public class InstanceId
	{
		public InstanceId(long numericValue) { NumericValue = numericValue; }
		public long NumericValue { get; private set; }
		public override string ToString() { return NumericValue.ToString(); }
	}

	public class VuforiaRuntime
	{
		public static VuforiaRuntime Instance { get; private set; } = new VuforiaRuntime();
		static VuforiaRuntime() { Host.Resetting += () => Instance = new VuforiaRuntime(); }
		public bool HasInitialized { get; private set; }

		public void InitVuforia()
		{
			HasInitialized = true;
			Debug.Log("Vuforia initialised");
		}
	}

	public class VuforiaBehaviour
	{
		public static VuforiaBehaviour Instance { get; private set; } = new VuforiaBehaviour();
		static VuforiaBehaviour() { Host.Resetting += () => Instance = new VuforiaBehaviour(); }
		bool on;

		public bool enabled
		{
			get { return on; }
			set
			{
				if (on != value) Debug.Log(value ? "Vuforia camera on" : "Vuforia camera off");
				on = value;
			}
		}
	}
}
