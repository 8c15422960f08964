/*
 * Shows a rear camera feed on this RawImage, requesting 240 frames per second, and sizes the image
 * to cover the screen. Start picks and starts the camera. Update waits until the reported width
 * passes 100, which it takes as a sign that the feed is ready, then sizes the image once.
 */
using UnityEngine;
using UnityEngine.UI;

public class TestWebSloMoCapture : MonoBehaviour
{
    WebCamTexture _webCamTexture;
    bool webCamIsInit;

    void Start ()
    {
        FindWebCam();
        if (Screen.orientation == ScreenOrientation.LandscapeRight)
        {
            // In landscape-right orientation the image is flipped vertically.
            transform.localScale = new Vector3(1f, -1f, 1f);
        }
    }

    void Update()
    {
        if (!webCamIsInit && _webCamTexture.width > 100)
        {
            float ratio = (float)_webCamTexture.height / _webCamTexture.width;
            float ratioW = (float)_webCamTexture.width / _webCamTexture.height;

            var rt = gameObject.GetComponent<RectTransform>();
            // The height follows the camera's aspect ratio at full screen width; if that falls
            // short of the screen, both sides grow. For a 1280×720 feed on a 1080×1920 screen, the
            // height is 607.5, and the shortfall of 1312.5 is added to the height, with 1312.5 ×
            // 1.778 ≈ 2333 added to the width.
            rt.sizeDelta = new Vector2(rt.sizeDelta.x, Screen.width * ratio);
            if (rt.sizeDelta.y < Screen.height)
            {
                float diff = Screen.height - rt.sizeDelta.y;
                rt.sizeDelta = new Vector2(rt.sizeDelta.x + diff * ratioW, rt.sizeDelta.y + diff);
            }

            var rawImage = gameObject.GetComponent<RawImage>();
            rawImage.texture = _webCamTexture;
            webCamIsInit = true;
        }

    }

    void FindWebCam()
    {
        foreach (var device in WebCamTexture.devices)
        {
            // Each rear camera found replaces the previous texture, so the last rear device in the
            // list is the one used.
            if (!device.isFrontFacing)
            {
                _webCamTexture = new WebCamTexture(device.name);
                SetupSloMoVideo();
            }
        }

        if (_webCamTexture == null)
        {
            // With no rear camera, the default device is used.
            _webCamTexture = new WebCamTexture();
            SetupSloMoVideo();
        }

        _webCamTexture.Play();
    }

    void SetupSloMoVideo()
    {
        if (_webCamTexture != null)
        {
            _webCamTexture.requestedFPS = 240f;
            Debug.Log("Frames per second " + _webCamTexture.requestedFPS);
        }
    }
}
