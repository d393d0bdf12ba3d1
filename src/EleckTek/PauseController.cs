using UnityEngine;

namespace EleckTek
{
	/// <summary>
	/// Stops the world when a level ends: the behaviours it is given stop running. Time keeps
	/// running, so the level's pop-ups can still be invoked.
	/// </summary>
	public class PauseController : MonoBehaviour {

		public Behaviour[] PausedBehaviours;

		public void ActivatePauseProtocol(){
			foreach(Behaviour target in PausedBehaviours){
				target.enabled = false;
			}
		}
	}
}
