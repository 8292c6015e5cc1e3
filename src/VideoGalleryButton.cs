/*
 * Makes sure the video named by videoPath is under persistentDataPath, copying it from
 * StreamingAssets on Start if needed and pointing videoPath at the copy. A click then plays it
 * full screen behind the loading screen.
 */
using UnityEngine;
using System.Collections;
using System.IO;

public class VideoGalleryButton : MonoBehaviour
{
    public string videoPath;
    // Use this for initialization
    void Start()
    {
        
        // A path that already contains persistentDataPath counts as copied; any other path is read
        // relative to StreamingAssets.
        if (!videoPath.Contains(Application.persistentDataPath))
        {
            StartCoroutine(CopyVideo());
        }
    }


    IEnumerator CopyVideo()
    {
        
        string oldPath = videoPath;
        string newPath = Application.persistentDataPath + @"/" + oldPath;
        // videoPath points at the new location even before the copy finishes, and also if the copy
        // fails.
        videoPath = newPath;
        string filePath = string.Empty;

        bool doBreak = false;

        if (File.Exists(newPath))
        {
            doBreak = true;
        }

        if(doBreak)
        {
            yield break;
        }

        if (!Directory.Exists(Application.persistentDataPath + "/Videos/"))
        {
            Directory.CreateDirectory(Application.persistentDataPath + "/Videos/");
        }

        filePath = Path.Combine(Application.streamingAssetsPath, oldPath);

        // A path containing ":/" is URL-style, such as an Android jar path, which File cannot
        // read, so WWW loads it instead.
        if (filePath.Contains(":/"))
        {
            WWW www = new WWW(filePath);
            while (!www.isDone)
            {
                yield return null;
            }
            // A failed read writes no copy, so the next start tries again.
            if (string.IsNullOrEmpty(www.error))
                File.WriteAllBytes(newPath, www.bytes);
            www.Dispose();
        }
        else
        {
           byte[] bytes = File.ReadAllBytes(filePath);
           File.WriteAllBytes(newPath, bytes);
        }
    }

    void OnClick()
    {
        Debug.Log("Play Video: file://" + videoPath);
        StartCoroutine(playVideo());
    }
    IEnumerator playVideo()
    {
        VideoLoadingScreen.Show();
        yield return null;

        // Paths containing "MOON" in any letter case get full playback controls. Other videos use
        // CancelOnInput, so a tap ends them.
        if(videoPath.ToUpper().Contains("MOON"))
        {
            Handheld.PlayFullScreenMovie("file://" + videoPath, Color.black, FullScreenMovieControlMode.Full, FullScreenMovieScalingMode.AspectFit);
        } else
        {
            Handheld.PlayFullScreenMovie("file://" + videoPath, Color.black, FullScreenMovieControlMode.CancelOnInput, FullScreenMovieScalingMode.AspectFit);
        }

        yield return null;

        VideoLoadingScreen.Hide();
    }
}
