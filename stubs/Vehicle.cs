// Stand-in for the vehicle physics package: the car controller reports its speed from its own
// movement, and the audio helper makes a child object with a set-up AudioSource.
using UnityEngine;

public class RCC_CarControllerV3 : MonoBehaviour
{
	public bool canControl = true;
	/// <summary>Km/h, from the distance moved in the last step.</summary>
	public float speed;
	Vector3 lastPosition;
	bool moved;

	void FixedUpdate()
	{
		speed = moved && Time.deltaTime > 0 ? Vector3.Distance(transform.position, lastPosition) / Time.deltaTime * 3.6f : 0;
		lastPosition = transform.position;
		moved = true;
	}
}

public static class RCC_CreateAudioSource
{
	public static AudioSource NewAudioSource(GameObject go, string audioName, float minDistance, float maxDistance, float volume, AudioClip audioClip, bool loop, bool playNow, bool destroyAfterFinished)
	{
		GameObject child = new GameObject(audioName);
		child.transform.parent = go.transform;
		child.transform.localPosition = Vector3.zero;
		AudioSource source = child.AddComponent<AudioSource>();
		source.minDistance = minDistance;
		source.maxDistance = maxDistance;
		source.volume = volume;
		source.clip = audioClip;
		source.loop = loop;
		if (playNow)
			source.Play();
		if (destroyAfterFinished && audioClip != null)
			Object.Destroy(child, audioClip.length);
		return source;
	}
}
