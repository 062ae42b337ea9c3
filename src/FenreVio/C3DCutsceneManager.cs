/*
 * Runs 3D cutscenes by swapping the main camera for a cutscene target object, then restoring the
 * camera and audio afterwards. Play turns off the main camera, saves and stops the ambient sound,
 * and creates the target. SetCutsceneCameraTarget can then move targeting and the audio listener
 * from the player to the target. The Camera methods pass moves, rotations and field of view to the
 * target and do nothing while it is null. Stop destroys cutscene objects, re-enables the main
 * camera, replays any saved background and ambient audio, and hands targeting back to the player
 * if it was moved.
 */
using LuaInterface;
using UnityEngine;

namespace FenreVio
{
    public class C3DCutsceneManager : Singleton<C3DCutsceneManager>
    {
        private C3DCutsceneTargetObj mTarget;
        private bool mIsPlaying = false;
        private string mSceneBGM = string.Empty;
        private string mSceneAMB = string.Empty;
        /// <summary>
        /// Stop restores the player as target and listener only when this is set.
        /// </summary>
        private bool isChangeTarget = false;
        private Camera mCustsceneCamera;

        public bool IsPlaying
        {
            get { return mIsPlaying; }
        }

        public void Play()
        {
            CMainCamera camera = CMainCamera.instance;
            camera.enabled = false;

            // Saved so Stop can restart the same ambient track after the cutscene.
            mSceneAMB = AudioManager.Instance.AMBName;
            AudioManager.Instance.StopAmb();

            CreateCamera();

            mIsPlaying = true;
        }

        public void SetCutsceneCameraTarget()
        {
            C3DCharacter playerObj = MainPlayerController.Instance.GetChar();
            // Does nothing unless both the player character and the cutscene target exist, so Play
            // must run first.
            if (playerObj == null || mTarget == null)
            {
                return;
            }
            playerObj.SetTarget(false);
            mTarget.SetTarget(true);
            // The listener is moved to mTarget, which the early return above ensures is not
            // null.
            AudioManager.Instance.SetLinster(mTarget.gameObject);

            isChangeTarget = true;
        }


        public void Stop()
        {
            if (isChangeTarget && mTarget != null)
            {
                mTarget.SetTarget(false);
            }

            C3DObjectManager.Instance.DestoryCutsceneObj();

            mIsPlaying = false;

            CMainCamera camera = CMainCamera.instance;
            camera.enabled = true;

            if (!string.IsNullOrEmpty(mSceneBGM))
            {
                AudioManager.Instance.PlayBGM(mSceneBGM);
                mSceneBGM = string.Empty;
            }

            // Runs even when nothing was saved, so any ambient sound started during the cutscene
            // ends.
            AudioManager.Instance.StopAmb();
            if (!string.IsNullOrEmpty(mSceneAMB))
            {
                AudioManager.Instance.PlayAmb(mSceneAMB);
                mSceneAMB = string.Empty;
            }

            if (isChangeTarget)
            {
                //---------------还原目标
                C3DCharacter playerObj = MainPlayerController.Instance.GetChar();
                // With no player character, the listener is cleared and Stop returns early,
                // leaving isChangeTarget set.
                if (playerObj == null)
                {
                    AudioManager.Instance.SetLinster(null);
                    return;
                }
                playerObj.SetTarget(true);
                playerObj.UpdateSceneNode();
                AudioManager.Instance.SetLinster(playerObj.gameObject);
            }

            isChangeTarget = false;
        }


        [NoToLua]
        public void CreateCamera()
        {
            // Creates the object named CutsceneCamera at the origin; each call replaces the stored
            // reference.
            mTarget = C3DObjectManager.Instance.CreateCutsceneTarget((long)0, Vector3.zero, 0, true, "CutsceneCamera");
        }

        /// <summary>
        /// This and the Camera methods below forward to mTarget and do nothing when no target
        /// exists.
        /// </summary>
        public void CameraSmootMove(Vector3 toPosition, float time)
        {
            if (mTarget == null)
            {
                return;
            }

            mTarget.CameraSmootMove(toPosition, time);
        }

        public void CameraSmootMove(Vector3 fromPos, Vector3 toPos, float time)
        {
            if (mTarget == null)
            {
                return;
            }

            mTarget.CameraSmootMove(fromPos, toPos, time);
        }

        public void CameraSmootRotate(Vector3 toRotate, float time)
        {
            if (mTarget == null)
            {
                return;
            }

           mTarget.CameraSmootRotate(toRotate, time);
        }

        public void CameraSmootRotate(Vector3 fromRotate,Vector3 toRotate,float time)
        {
            if (mTarget == null)
            {
                return;
            }
            mTarget.CameraSmootRotate(fromRotate, toRotate, time);
        }

        public void CameraMove(Vector3 offset)
        {
            if (mTarget == null)
            {
                return;
            }
            mTarget.CameraMove(offset);
        }

        public void CameraRotate(Vector3 offset)
        {
            if (mTarget == null)
            {
                return;
            }
            mTarget.CameraRotate(offset);
        }

        public void CameraFov(float fov)
        {
            if (mTarget == null)
            {
                return;
            }
            mTarget.CameraFov(fov);
        }
    }
}
