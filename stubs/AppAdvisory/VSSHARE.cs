// Stand-in for the share asset: DOTakeScreenShot raises OnScreenshotTaken with a blank texture;
// DOOpenShareWindow (the SHARE button's call here) opens the share window; Share (a stand-in call) picks
// a target in it, which closes it, and raises OnShared; the DO calls move `state`.
using System;
using UnityEngine;

namespace AppAdvisory.SharingSystem
{
    public class VSSHARE : MonoBehaviour
    {
        public static VSSHARE self;
        public ButtonShareState state;

        public static event Action<Texture2D> OnScreenshotTaken;
        public static event Action OnShared;

        void Awake()
        {
            self = this;
        }

        /// <summary>The shot is taken at the end of the frame.</summary>
        public static void DOTakeScreenShot()
        {
            self.StartCoroutine(TakeShot());
        }

        static System.Collections.IEnumerator TakeShot()
        {
            yield return new WaitForEndOfFrame();
            if (OnScreenshotTaken != null) OnScreenshotTaken(new Texture2D(1, 1));
        }

        public static void DOOpenScreenshotButton()
        {
            self.state = ButtonShareState.isIcon;
        }

        public static void DOHideScreenshotIcon()
        {
            self.state = ButtonShareState.isClosed;
        }

        public static void DOHideIcon()
        {
            self.state = ButtonShareState.isClosed;
        }

        public static void DOCloseShareWindow()
        {
            self.state = ButtonShareState.isIcon;
        }

        /// <summary>Stand-in: the SHARE button opens the share window.</summary>
        public static void DOOpenShareWindow()
        {
            self.state = ButtonShareState.isShareWindows;
            Debug.Log("Share window open");
        }

        /// <summary>Stand-in: the player picks a share target in the share window.</summary>
        public static void Share(ShareType type)
        {
            self.state = ButtonShareState.isIcon;
            Debug.Log("Shared to " + type);
            if (OnShared != null) OnShared();
        }
    }
}
