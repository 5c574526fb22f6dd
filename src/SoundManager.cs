/*
 * Keeps one persistent sound player: a looping BGM AudioSource and a small pool of SE sources, fed
 * by clip name from inspector lists with per-clip volumes. Update reapplies the mute flags or list
 * volumes to the sources every frame.
 */
using UnityEngine;
 
[System.Serializable]
public class BGM
{
  [SerializeField]
  AudioClip clip;
 
  [MyRange(0f, 1f)]
  public float volume = 1f;
 
  public AudioClip Clip
  {
    // Returns null both when no clip is assigned and when the clip was destroyed, since Unity's ==
    // treats destroyed objects as null.
    get { return clip != null ? clip : null; }
  }
}
 
[System.Serializable]
public class SE
{
  [SerializeField]
  AudioClip clip;
 
  [MyRange(0f, 1f)]
  public float volume = 1f;
 
  public AudioClip Clip
  {
    get { return clip != null ? clip : null; }
  }
}
 
public class SoundManager : Singleton<SoundManager>
{
  public bool bgm_mute = false;
  public bool se_mute = false;
 
  [SerializeField]
  BGM[] bgm_list;
 
  [SerializeField]
  SE[] se_list;
 
  AudioSource bgm_source;
  AudioSource[] se_source;
 
  public int se_source_num = 5;
 
  void Awake()
  {
    //既に存在する場合は自身を破棄する
    if (this != Instance)
    {
      // Instance returns the cached or first-found object; any other copy destroys itself here
      // before adding sources.
      Destroy(gameObject);
      return;
    }
 
    //シーンを跨いでオブジェクトを破棄しない
    DontDestroyOnLoad(gameObject);
 
    this.bgm_source = gameObject.AddComponent<AudioSource>();
    this.bgm_source.loop = true;
 
    // Pool size is read once here, so changing se_source_num later has no effect; with the default
    // 5, at most five effects sound at once.
    se_source = new AudioSource[se_source_num];
 
    for (int i = 0; i < se_source.Length; i++)
    {
      this.se_source[i] = gameObject.AddComponent<AudioSource>();
    }
  }
 
  /// <summary>
  /// Volumes are recomputed each frame, so unmuting restores list volumes at once. A BGM clip not
  /// in the list keeps its last volume; each SE source takes the volume of the entry whose clip it
  /// holds.
  /// </summary>
  void Update()
  {
    //BGM
    if (bgm_mute)
    {
      bgm_source.volume = 0f;
    }
    else
    {
      foreach (BGM bgm in bgm_list)
      {
        if (bgm_source.clip == bgm.Clip)
        {
          bgm_source.volume = bgm.volume;
          break;
        }
      }
    }
 
    //SE
    if (se_mute)
    {
      foreach (AudioSource source in se_source)
      {
        source.volume = 0f;
      }
    }
    else
    {
      foreach (SE se in se_list)
      {
        foreach (AudioSource source in se_source)
        {
          if (source.clip == se.Clip)
          {
            source.volume = se.volume;
          }
        }
      }
    }
  }
 
  //BGM再生
  public void PlayBGM(
    string arg_name,//音楽名
    bool arg_loop = true//ループ再生するか
  )
  {
    // Asking for the BGM that is already playing does nothing, so it is not restarted.
    if
    (
      bgm_source.clip != null &&
      bgm_source.clip.name == arg_name &&
      bgm_source.isPlaying
    )
    {
      return;
    }
 
    foreach (BGM bgm in bgm_list)
    {
      if (bgm.Clip.name == arg_name)
      {
        bgm_source.Stop();
        bgm_source.loop = arg_loop;
        bgm_source.clip = bgm.Clip;
        bgm_source.Play();
 
        return;
      }
    }
 
    Debug.LogWarning("BGMName \"" + arg_name + "\" Not Found");
  }
 
  //BGM一時停止
  public void PauseBGM()
  {
    // Pause keeps the play position so a later Play resumes; StopBGM rewinds.
    bgm_source.Pause();
  }
 
  //BGM停止
  public void StopBGM()
  {
    bgm_source.Stop();
  }
 
  //SE再生
  public void PlaySE(
    string arg_name //効果音名
  )
  {
    //アタッチされているSEAudioSourceを一通りチェック
    foreach (AudioSource source in se_source)
    {
      //まずは同曲が使いまわせるか鳴らしていないかをチェック
      if (source.clip != null && source.clip.name == arg_name)
      {
        // A source already holding this clip is restarted from the start even if still playing, so
        // a repeated effect reuses its source rather than taking another.
        source.Play();
        return;
      }
    }
 
    foreach (AudioSource source in se_source)
    {
      //次に音を出していないAudioSourceを見つけたら再生
      if (!source.isPlaying)
      {
        // Otherwise the first idle source takes the clip; if every source is busy, the warning
        // below is logged even for a known name.
        foreach (SE se in se_list)
        {
          if (se.Clip.name == arg_name)
          {
            source.clip = se.Clip;
            source.Play();
            return;
          }
        }
      }
    }
 
    Debug.LogWarning("SEName \"" + arg_name + "\" Not Found");
  }
 
  //他で再生していないか
  public bool IsPlaySE(
    string arg_name //効果音名
  )
  {
    //アタッチされているSEAudioSourceを一通りチェック
    foreach (AudioSource source in se_source)
    {
      //まずは同曲が使いまわせるか鳴らしていないかをチェック
      if (source.clip != null && source.clip.name == arg_name)
      {
        // Answers from the first source holding the clip; a clip that was played and stopped stays
        // assigned, so it reports false.
        return source.isPlaying;
      }
    }
 
    return false;
  }
 
  public void StopSE(string arg_name)
  {
    foreach (AudioSource source in se_source)
    {
      if (source.clip != null && source.clip.name == arg_name)
      {
        // Stops every source holding the clip but leaves it assigned, so the next PlaySE of that
        // name restarts the same source.
        source.Stop();
      }
    }
  }
 
  public void StopAllSE()
  {
    foreach (AudioSource source in se_source)
    {
      source.Stop();
    }
  }
}
