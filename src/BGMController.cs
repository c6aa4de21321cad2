/*
 * Plays the serialized clips as an endless shuffled playlist on the attached AudioSource, starting
 * the first clip in Start and, each frame in Update, advancing to the next clip once playback has
 * stopped and wrapping back to the start.
 */
using UnityEngine;

public class BGMController : MonoBehaviour
{
    [SerializeField] private AudioClip[] bgms;

    // AudioClip有ループ再生/Playlistの概念がないので、再生する楽曲の配列と番号を手動で管理
    int currentBgmIndex = 0;
    AudioSource audio;
    AudioClip[] playlist;


    void Start()
    {
        // コンポーネント参照を取得
        audio = GetComponent<AudioSource>();
        // Shuffle reorders bgms in place and returns that same array, so playlist and bgms refer
        // to one array.
        playlist = Shuffle(bgms);
        // 最初の楽曲をセットして再生する
        audio.clip = playlist[currentBgmIndex];
        audio.Play();
    }

    void Update()
    {
        // 曲が再生完了しているか確認して、次の曲を再生する
        if (!audio.isPlaying)
        {
            currentBgmIndex++;
            // カウントをリセットして、最初の楽曲から再開
            if (currentBgmIndex >= playlist.Length)
            {
                currentBgmIndex = 0;
            }
            audio.clip = playlist[currentBgmIndex];
            audio.Play();
        }
    }

    private AudioClip[] Shuffle(AudioClip[] music)
    {
        for (int i = 0; i < music.Length; i++)
        {
            AudioClip tmp = music[i];
            int randomIndex = UnityEngine.Random.Range(0, music.Length);
            music[i] = music[randomIndex];
            music[randomIndex] = tmp;
        }
        return music;
    }
}
