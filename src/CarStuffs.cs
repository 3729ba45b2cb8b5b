/*
 * Plays the car's horn, police horn and door sounds through one AudioSource, and toggles the siren
 * through the Blinker on the police object. It also tracks a damaged flag that RepairCar clears.
 */
using UnityEngine;

public class CarStuffs : MonoBehaviour {
	public GameObject taxiSign;
	public GameObject police;
	public AudioClip horn;
	public AudioClip[] policeHorn;
	public AudioClip doorClap;
	AudioSource audio;
	bool sirenaOn;
	int curPoliceHorn;
	public bool isDamagedCar;

	public void Horn () {
		// The source is looked up on every call and added if absent, so whichever sound is
		// requested last replaces the clip of any sound still playing.
		audio = GetComponent<AudioSource>();
		if (!audio) {
			audio = gameObject.AddComponent<AudioSource>();
		}
		audio.clip = horn;
		audio.Play();
	}

	public void PoliceHorn() {
		audio = GetComponent<AudioSource>();
		if (!audio) {
			audio = gameObject.AddComponent<AudioSource>();
		}
		// The index advances before playing, so the first call plays element 1. With two clips,
		// calls go 1, 0, 1; with one clip, 0+1 equals Length and wraps to 0.
		curPoliceHorn = curPoliceHorn +1;
		if (curPoliceHorn == policeHorn.Length) {
			curPoliceHorn = 0;
		}
		audio.clip = policeHorn[curPoliceHorn];
		audio.Play();
		}

	public void Sirena () {
		police.GetComponent<Blinker>().OnOff();
	}

	public void DoorClap () {
		audio = GetComponent<AudioSource>();
		if (!audio) {
			audio = gameObject.AddComponent<AudioSource>();
		}
		audio.clip = doorClap;
		audio.Play();
	}

	public void IsDamagedCar(){
		isDamagedCar = true;
	}

	public void RepairCar(){
		if (isDamagedCar){
			isDamagedCar = false;
			// Repair is sent to every component on this GameObject only when the car was marked
			// damaged. DontRequireReceiver means no error if none handles it.
			SendMessage ("Repair", SendMessageOptions.DontRequireReceiver);
		}
	}
}
