// Stand-in for Unity's audio types: AudioSource, AudioClip (UnityEngine) and AudioMixer, AudioMixerGroup, AudioMixerSnapshot (UnityEngine.Audio); no sound is played.
using UnityEngine.Audio;

namespace UnityEngine
{
  public class AudioClip : Object
  {
    public float length { get; set; }
  }

  public sealed class AudioSource : Behaviour
  {
    internal bool m_playing;

    public AudioMixerGroup outputAudioMixerGroup { get; set; }

    public AudioClip clip { get; set; }

    public float volume { get; set; } = 1f;

    public float pitch { get; set; } = 1f;

    public bool loop { get; set; }

    public bool playOnAwake { get; set; } = true;

    public bool isPlaying => m_playing;

    public void Play()
    {
      m_playing = clip != null;
    }

    public void PlayOneShot(AudioClip clip)
    {
    }

    public void Stop()
    {
      m_playing = false;
    }
  }
}

namespace UnityEngine.Audio
{
  public class AudioMixer : Object
  {
    internal readonly System.Collections.Generic.Dictionary<string, float> m_floats = new System.Collections.Generic.Dictionary<string, float>();

    public bool SetFloat(string name, float value)
    {
      m_floats[name] = value;
      return true;
    }

    public bool GetFloat(string name, out float value)
    {
      return m_floats.TryGetValue(name, out value);
    }
  }

  public class AudioMixerGroup : Object
  {
    public AudioMixer audioMixer { get; set; }
  }

  public class AudioMixerSnapshot : Object
  {
    public AudioMixer audioMixer { get; set; }

    public void TransitionTo(float timeToReach)
    {
    }
  }
}
