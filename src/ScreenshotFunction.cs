/*
 * Takes a screenshot. It builds a timestamped path under persistentDataPath and asks Unity to
 * capture to it. A coroutine then hides the UI, waits for the frame to finish and reads a cropped
 * band of the screen into a texture. That texture is shown in m_Image and written as a PNG to the
 * same path. It also queues the event that opens ScreenshotDisplay with that path.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using VoxelBusters.NativePlugins;

public class ScreenshotFunction : MonoBehaviour
{
    public RawImage m_Image;
    public Canvas m_Canvas;
    public GameObject m_Cursor;
    public GameObject m_ScreenshotDisplay;

    private string m_CapturePath;

    void Awake()
    {
    }

    public void ScreenshotButton()
    {
        m_CapturePath = Application.persistentDataPath + "/Machocat" + System.DateTime.Now.ToString("__yyyy-MM-dd-HH-mm-ss") + ".png";
        Application.CaptureScreenshot(m_CapturePath);

        StartCoroutine(TakeScreenshot(m_CapturePath));
    }

    IEnumerator TakeScreenshot(string screen_path)
    {
        m_Image.enabled = false;
        m_Canvas.enabled = false;
        m_Cursor.SetActive(false);

        // Waiting until the frame has rendered lets ReadPixels copy a frame drawn without the
        // hidden UI.
        yield return new WaitForEndOfFrame();

        int width = Screen.width;
        int height = Screen.height;

        // The band is 55% of the screen height, read from 18% of the height upward.
        int heightDivided = Mathf.CeilToInt(height * 0.55f);

        CEventManager.QueueEvent(new CEventPlayer_ActivateScreenshotDisplayScreen(screen_path));

        // Crops the width toward a 0.5625 ratio. At 1536x2048, ratioDelta is 0.8125 and deltaWidth
        // is 288, leaving 1248 px centred. At 1080x1920, deltaWidth is 0.
        float ratioDelta = 1 - ((float)width / height - 0.5625f);

        int deltaWidth = Mathf.CeilToInt(width - width * ratioDelta);
        int deltaWidthHalf = deltaWidth / 2;

        // Screens narrower than 0.5625 give a negative delta, which is clamped so the full width
        // is used.
        if (deltaWidth < 0)
        {
            deltaWidth = 0;
            deltaWidthHalf = 0;
        }

        Texture2D tex = new Texture2D(width - deltaWidth, heightDivided, TextureFormat.RGB24, false);
        tex.ReadPixels(new Rect(deltaWidthHalf, height * .18f, width - deltaWidth, heightDivided), 0, 0);
        tex.Apply();

        m_Image.enabled = true;
        m_Canvas.enabled = true;
        m_Cursor.SetActive(true);

        // Frees the previous capture's texture before showing this one.
        Destroy(m_Image.texture);
        m_Image.texture = tex;

        // Write the Image into File
        byte[] bytes = tex.EncodeToPNG();
        // Overwrites the file that CaptureScreenshot was asked to write.
        File.WriteAllBytes(screen_path, bytes);
    }

    IEnumerator DelayDisplayPic()
    {
        yield return new WaitForSeconds(1.0f);

        string dumpFilepath = m_CapturePath;

        if (dumpFilepath != null)
        {
            byte[] fileData = File.ReadAllBytes(dumpFilepath);
            // LoadImage resizes the texture to the decoded image, so 73x73 is only a starting
            // size.
            Texture2D tex = new Texture2D(73, 73);
            tex.LoadImage(fileData);

            m_Image.texture = tex;
        }
    }
}
