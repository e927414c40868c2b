// Stand-in for SWS's splineMove (a store asset that moves an object along a path).
using UnityEngine;

namespace SWS
{
	public class splineMove : MonoBehaviour
	{
		public bool moving;

		public void StartMove()
		{
			moving = true;
		}
	}
}
