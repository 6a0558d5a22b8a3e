/*
 * Starts the Supersonic agent, reports app start, and forwards application pause and resume to it.
 */
using UnityEngine;

public class InitSuperSonic : MonoBehaviour
{

		void Start()
		{
				Supersonic.Agent.start();
				Supersonic.Agent.reportAppStarted();
		}

		void OnApplicationPause(bool isPaused)
		{
				if (isPaused)
						Supersonic.Agent.onPause();
				else
						Supersonic.Agent.onResume();
		}
}
