using UnityEngine;

public class CameraShake : MonoBehaviour {
		// Camera to shake.
		public Camera camera;

		// How long the object should shake for.
		 float shake = 3F;
	
		// Amplitude of the shake. A larger value shakes the camera harder.
		public float shakeAmount = 0.07f;
		float decreaseFactor = 1.0f;
		public static bool isCameraShakeEnd = false;
		/// <summary>
		/// The shake lasts about 3 seconds of game time. It then raises isCameraShakeEnd for
		/// GameManager and disables itself.
		/// </summary>
		void Update(){
			if (shake > 0)
			{
				camera.transform.localPosition = Random.insideUnitSphere * shakeAmount;
				shake -= Time.deltaTime * decreaseFactor;
				Handheld.Vibrate();
			}
			else
			{
				shake = 0f;
				isCameraShakeEnd = true;
				transform.gameObject.SetActive(false);
			}
			//for pause condition
			if(GameManager.isPause){
				// While paused, deltaTime is 0, so the timer is zeroed to end the shake on the
				// next frame.
				shake = 0f;
			}
		}
}
