// Stand-in for RCCCarControllerV2 (a store asset, the car's physics): it keeps the gas input it is given.
using UnityEngine;

public class RCCCarControllerV2 : MonoBehaviour
{
	public float gasInput;
}
