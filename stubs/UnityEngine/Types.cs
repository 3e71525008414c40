// Stand-in for Unity's value types, colliders, audio and text assets: only the members the scripts use.
namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public override string ToString() { return "(" + x + ", " + y + ", " + z + ")"; }
	}

	public struct Quaternion
	{
		public Vector3 eulerAngles;
		public static Quaternion Euler(Vector3 euler) { return new Quaternion { eulerAngles = euler }; }
		public static Quaternion Euler(float x, float y, float z) { return Euler(new Vector3(x, y, z)); }
	}

	public struct Rect { }

	public class Collider : Behaviour { }

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size;
	}

	public class AudioClip : Object
	{
		/// <summary>Clips here are blank placeholders; each lasts this long.</summary>
		public float length = 1f;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		float fEnd = -1;
		public bool isPlaying { get { return fEnd >= 0 && Engine.fTime < fEnd; } }
		public void Play()
		{
			fEnd = Engine.fTime + (clip == null ? 0 : clip.length);
			Engine.Log("Play " + (clip == null ? "(no clip)" : clip.name));
		}
		public void Stop() { fEnd = -1; }
	}

	public class TextAsset : Object
	{
		public string text;
	}
}
