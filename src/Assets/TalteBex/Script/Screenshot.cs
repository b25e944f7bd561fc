using UnityEngine;
using System.Collections;
using System.IO;

public class Screenshot : MonoBehaviour
{
    private int count;

    private void Update()
    {
        if (Input.GetKeyDown("k"))
        {
            // The last argument is a size multiplier, so the image is twice the screen resolution.
            // count keeps file names apart.
            Application.CaptureScreenshot(Application.dataPath + "/testscreen-" + count + ".png", 2);
            count++;
        }
    }

    /// <summary>
    /// Reads the back buffer only after WaitForEndOfFrame, when rendering is complete. It shares
    /// count with Update, so names do not collide.
    /// </summary>
    private IEnumerator ScreenshotEncode()
    {
        // wait for graphics to render
        yield return new WaitForEndOfFrame();

        // create a texture to pass to encoding
        Texture2D texture = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);

        // put buffer into texture
        texture.ReadPixels(new Rect(0f, 0f, Screen.width, Screen.height), 0, 0);
        texture.Apply();

        yield return 0;

        // encode texture into PNG
        byte[] bytes = texture.EncodeToPNG();

        // save our test image
        File.WriteAllBytes(Application.dataPath + "/testscreen-" + count + ".png", bytes);
        Debug.Log(Application.dataPath + "/testscreen-" + count + ".png");

        // Tell unity to delete the texture, by default it seems to keep hold of it and memory crashes will occur after too many screenshots.
        count++;
        // Textures created at runtime are not freed until destroyed.
        DestroyObject(texture);
    }
}
