/*
 * Declares media playback types: target platforms, stereo packing layouts and error codes, plus
 * interfaces for updating and rendering a player and for supplying its texture.
 */
using UnityEngine;

namespace RenderHeads.Media.AVProVideo
{
    public enum Platform
    {
        Windows = 0,
        MacOSX = 1,
        iOS = 2,
        tvOS = 3,
        Android = 4,
        WindowsPhone = 5,
        WindowsUWP = 6,
        /// <summary>
        /// Count is 7, the number of platforms numbered 0 to 6, and Unknown is 100, outside that
        /// range.
        /// </summary>
        Count = 7,
        Unknown = 100
    }

    public enum StereoPacking
    {
        None = 0,
        TopBottom = 1,
        LeftRight = 2
    }

    public enum ErrorCode
    {
        None = 0,
        LoadFailed = 100
    }

    public interface IMediaPlayer
    {
        void Update();
        void Render();
    }

    public interface IMediaProducer
    {
        Texture GetTexture();
        int GetTextureFrameCount();
        bool RequiresVerticalFlip();
    }
}
