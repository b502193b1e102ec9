/*
 * Plays background music and sound effects through two AudioSources on one component, reached
 * through a lazily created singleton. Clips load from Resources under music/ by SoundName on first
 * use and are cached for both sources. Init must run before any play or stop call, because it
 * creates the sources, and it also starts the bgm clip.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
public class SoundManager : MonoBehaviour {

    private static SoundManager m_Instance;
    public static SoundManager Instance {
        get {
            if(m_Instance == null)
            {
                // On first access, the singleton is added to the object named Main Camera.
                m_Instance = GameObject.Find("Main Camera").AddComponent<SoundManager>();
            }
            return m_Instance;
        }
    }
    /// <summary>
    /// Caches each clip after its first load, so later plays skip Resources.Load.
    /// </summary>
    Dictionary<SoundName, AudioClip> m_ACDic = new Dictionary<SoundName, AudioClip>(); 
    public AudioListener m_AudioListener;
    public AudioSource m_ASBGM;
    public AudioSource m_ASEffect;
	public bool isInit;

    void Start () {

			
	}
	
	// Update is called once per frame
	void Update () {
		
	}
    public void Init()
    {
		// Guards against adding duplicate AudioSources when Init runs more than once.
		if(isInit)
			return;
		
		isInit  =true;

        m_AudioListener = GameObject.Find("Main Camera").GetComponent<AudioListener>();
        m_ASBGM = gameObject.AddComponent<AudioSource>();
        m_ASEffect = gameObject.AddComponent<AudioSource>();
        m_ASBGM.loop = true;
        m_ASBGM.volume = .6f;
        m_ASEffect.playOnAwake = m_ASBGM.playOnAwake = false;
        m_ASEffect.volume = .8f;
				Instance.PlayBGM(SoundName.bgm, 1f);

		
    }
    public void PlayBGM(SoundName soundName, float pitch = 1f)
    {
        AudioClip audioClip;
        if (!m_ACDic.TryGetValue(soundName,out audioClip))
        {
            audioClip = Resources.Load<AudioClip>("music/" + soundName.ToString());
            m_ACDic.Add(soundName, audioClip);
        }

        // Stops any running tween on the music source before easing pitch over one second, so
        // repeated calls don't fight each other.
        m_ASBGM.DOKill();
        m_ASBGM.DOPitch(pitch, 1);
        if (m_ASBGM.isPlaying)
        {
            // When the same clip is already playing, it keeps playing and only the pitch tween
            // applies.
            if (m_ASBGM.clip == audioClip)
                return;
            m_ASBGM.clip = audioClip;
            m_ASBGM.Play();
        }
        else
        {
            m_ASBGM.clip = audioClip;
            m_ASBGM.Play();
        }
    }
    public void PlayEffect(SoundName soundName,float volumeScale = 1f)
    {
        AudioClip audioClip;
        if (!m_ACDic.TryGetValue(soundName, out audioClip))
        {
            audioClip = Resources.Load<AudioClip>("music/" + soundName.ToString());
            m_ACDic.Add(soundName, audioClip);
        }
        // One-shots can overlap on the effect source. volumeScale multiplies that source's 0.8
        // volume.
        m_ASEffect.PlayOneShot(audioClip, volumeScale);
        
    }
    public void PlayEffect(string soundName)
    {
        // The string must match a SoundName member exactly, or Enum.Parse throws.
        SoundName sound = (SoundName)System.Enum.Parse(typeof(SoundName), soundName);
        PlayEffect(sound);
    }
    public void PlayEffect(SoundName soundName,bool loop)
    {
        AudioClip audioClip;
        if (!m_ACDic.TryGetValue(soundName, out audioClip))
        {
            audioClip = Resources.Load<AudioClip>("music/" + soundName.ToString());
            m_ACDic.Add(soundName, audioClip);
        }
        // Replaces the effect source's clip and plays it, looping if asked.
        m_ASEffect.loop = loop;
        m_ASEffect.clip = audioClip;
        m_ASEffect.Play();

    }
    public void StopEffectLoop()
    {
        // Only clears looping, so the current clip finishes its pass before stopping.
        m_ASEffect.loop = false;
    }

    public void StopEffect()
    {
        m_ASEffect.Stop();
    }
    public void StopBGM()
    {
        m_ASBGM.Stop();
    }
    public void Mute(bool IsMute)
    {
        // Mutes or unmutes both sources together.
        m_ASBGM.mute = m_ASEffect.mute  = IsMute;
    }
}
