// Stand-in for Unity's audio types: AudioSource (UnityEngine) and AudioMixer, AudioMixerGroup, AudioMixerSnapshot (UnityEngine.Audio); no sound is played.
using UnityEngine.Audio;

namespace UnityEngine
{
  public sealed class AudioSource : Behaviour
  {
    public AudioMixerGroup outputAudioMixerGroup { get; set; }
  }
}

namespace UnityEngine.Audio
{
  public class AudioMixer : Object
  {
  }

  public class AudioMixerGroup : Object
  {
  }

  public class AudioMixerSnapshot : Object
  {
  }
}
