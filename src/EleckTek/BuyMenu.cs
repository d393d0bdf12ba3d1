using UnityEngine;

namespace EleckTek
{
	/// <summary>
	/// Keeps the level's score: Score1 counts the tanks destroyed, Score2 the airplanes.
	/// </summary>
	public class BuyMenu : MonoBehaviour {

		public int Score1;
		public int Score2;
	}
}
