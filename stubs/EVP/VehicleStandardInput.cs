// Stand-in for the vehicle physics' input component: the touch buttons set its throttle and
// handbrake, which the vehicle physics (not here) would read.
using UnityEngine;

namespace EVP
{
	public class VehicleStandardInput : MonoBehaviour
	{
		public float throttle;
		public float handbrake;

		public void Racepressed() => throttle = 1;
		public void Reverseepressed() => throttle = -1;
		public void Reset() => throttle = 0;
		public void handBrakePulled() => handbrake = 1;
		public void handBrakeReleased() => handbrake = 0;
	}
}
