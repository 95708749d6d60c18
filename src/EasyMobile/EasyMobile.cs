using System;
using UnityEngine;
using EasyMobile.Internal;

namespace EasyMobile
{
    /// <summary>
    /// Saved game conflict resolution strategy which is part of the saved game conflict resolution flow.
    /// </summary>
    public enum SavedGameConflictResolutionStrategy
    {
        /// <summary>
        /// Use the base version of the conflicting saved games.
        /// </summary>
        UseBase,

        /// <summary>
        /// Use the remote version of the conflicting saved games.
        /// </summary>
        UseRemote
    }

    /// <summary>
    /// A resolver that will be called to determine the conflict resolution strategy.
    /// The parameters describe the two conflicting versions of the saved game, <code>baseVersion</code> and <code>remoteVersion</code>,
    /// along with their data, <code>baseVersionData</code> and <code>remoteVersionData</code>.
    /// </summary>
    public delegate SavedGameConflictResolutionStrategy SavedGameConflictResolver (SavedGame baseVersion, byte[] baseVersionData,
                                                                                   SavedGame remoteVersion, byte[] remoteVersionData);

    /// <summary>
    /// Data source from which to read saved game data from Google Play games.
    /// </summary>
    public enum GPGSSavedGameDataSource
    {
        /// <summary>
        /// Read the saved game contents from cache, if the data exists there.
        /// If not, read it from the network.
        /// </summary>
        ReadCacheOrNetwork,

        /// <summary>
        /// Read the saved game contents from the network only.
        /// </summary>
        ReadNetworkOnly
    }

    /// <summary>
    /// Parameters for uploading a GIF.
    /// The localImagePath is the source GIF.
    /// </summary>
    public struct GiphyUploadParams
    {
        /// <summary>
        /// Unset fields default to null strings, and isHidden defaults to false.
        /// </summary>
        public string localImagePath;
        public string sourceImageUrl;
        public string tags;
        public string sourcePostUrl;
        public bool isHidden;
    }

    /// <summary>
    /// Ad networks.
    /// </summary>
    public enum AdNetwork
    {
        /// <summary>
        /// The values 0–5 in this order match BannerAdNetwork's explicit values and the order of
        /// InterstitialAdNetwork and RewardedAdNetwork. Reordering breaks casts between them.
        /// </summary>
        None,
        AdColony,
        AdMob,
        Chartboost,
        Heyzap,
        UnityAds
    }

    /// <summary>
    /// Networks for banner ads.
    /// </summary>
    public enum BannerAdNetwork
    {
        /// <summary>
        /// The explicit values equal AdNetwork's (AdMob = 2, Heyzap = 4), so casting to AdNetwork
        /// keeps the same network.
        /// </summary>
        None = 0,
        AdMob = 2,
        Heyzap = 4
    }

    /// <summary>
    /// Networks for interstitial ads.
    /// </summary>
    public enum InterstitialAdNetwork
    {
        /// <summary>
        /// Same order as AdNetwork, so the numeric values line up (AdMob = 2). Keep the order.
        /// </summary>
        None,
        AdColony,
        AdMob,
        Chartboost,
        Heyzap,
        UnityAds
    }

    /// <summary>
    /// Networks for rewarded ads.
    /// </summary>
    public enum RewardedAdNetwork
    {
        /// <summary>
        /// Same order as AdNetwork, so the numeric values line up (Heyzap = 4). Keep the order.
        /// </summary>
        None,
        AdColony,
        AdMob,
        Chartboost,
        Heyzap,
        UnityAds
    }

    /// <summary>
    /// Ad type.
    /// </summary>
    public enum AdType
    {
        Banner,
        Interstitial,
        Rewarded
    }

    /// <summary>
    /// The position of a banner on the screen.
    /// </summary>
    public enum BannerAdPosition
    {
        /// <summary>
        /// Unity serializes enum fields by numeric value, so inserting a member changes what saved
        /// values mean. Add new members last.
        /// </summary>
        Top,
        Bottom,
        TopLeft,
        TopRight,
        BottomLeft,
        BottomRight
    }

    /// <summary>
    /// Platform stores for Android devices.
    /// </summary>
    public enum IAPAndroidStore
    {
        /// <summary>
        /// Google Play.
        /// </summary>
        GooglePlay,

        /// <summary>
        /// Amazon Appstore.
        /// </summary>
        AmazonAppStore,

        /// <summary>
        /// Samsung Appstore.
        /// </summary>
        SamsungApps,

        /// <summary>
        /// NotSpecified has the value 3, after the three named stores.
        /// </summary>
        NotSpecified
    }

    /// <summary>
    /// Stores for in-app purchasing.
    /// </summary>
    public enum IAPStore
    {
        /// <summary>
        /// Amazon Appstore.
        /// </summary>
        AmazonApps,

        /// <summary>
        /// Apple App Store.
        /// </summary>
        AppleAppStore,

        /// <summary>
        /// Google Play.
        /// </summary>
        GooglePlay,

        /// <summary>
        /// Mac App Store.
        /// </summary>
        MacAppStore,

        /// <summary>
        /// Samsung Appstore.
        /// </summary>
        SamsungApps,

        /// <summary>
        /// Microsoft Windows Store.
        /// </summary>
        WindowsStore
    }

    /// <summary>
    /// In-app purchase product types.
    /// </summary>
    public enum IAPProductType
    {
        /// <summary>
        /// Serialized by numeric value: Consumable = 0, NonConsumable = 1, Subscription = 2. Keep
        /// this order.
        /// </summary>
        Consumable,
        NonConsumable,
        Subscription
    }

    /// <summary>
    /// The interface for a player that can play back animated clips.
    /// </summary>
    public interface IClipPlayer
    {
        /// <summary>
        /// Gets or sets the clip's scale mode.
        /// </summary>
        ClipPlayerScaleMode ScaleMode{ get; set; }

        /// <summary>
        /// Play the clip back.
        /// </summary>
        /// <param name="clip">The clip to be played back.</param>
        /// <param name="startDelay">Amount of delay in seconds before starting.</param>
        /// <param name="loop">Should the clip be looped or not.</param>
        void Play(AnimatedClip clip, float startDelay = 0f, bool loop = true);

        /// <summary>
        /// Pause playing.
        /// </summary>
        void Pause();

        /// <summary>
        /// Resume playing.
        /// </summary>
        void Resume();

        /// <summary>
        /// Stop playing.
        /// </summary>
        void Stop();
    }

    /// <summary>
    /// The way an <see cref="EasyMobile.IClipPlayer"/> scales a clip for playback.
    /// </summary>
    public enum ClipPlayerScaleMode
    {
        /// <summary>
        /// The original width/height will be used.
        /// </summary>
        None, 

        /// <summary>
        /// The height will be kept for playback, the width will be calculated to match the original ratio.
        /// </summary>
        AutoHeight,

        /// <summary>
        /// The width will be kept for playback, the height will be calculated to match the original ratio.
        /// </summary>
        AutoWidth
    }

    /// <summary>
    /// Pre-defined notification auth options.
    /// </summary>
    [Flags]
    public enum NotificationAuthOptions
    {
        /// <summary>
        /// Display alert.
        /// </summary>
        Alert = 1,

        /// <summary>
        /// Display badge icon.
        /// </summary>
        Badge = 2,

        /// <summary>
        /// Play sound.
        /// </summary>
        Sound = 4
    }

    /// <summary>
    /// Pre-defined repeating rules for scheduled notifications.
    /// </summary>
    public enum NotificationRepeat
    {
        /// <summary>
        /// Members after None count up from 0, so EveryMinute = 1 and EveryWeek = 4. Append new
        /// members rather than inserting them.
        /// </summary>
        None = 0,

        EveryMinute,

        EveryHour,

        EveryDay,

        EveryWeek
    }

    /// <summary>
    /// Push notification service providers.
    /// </summary>
    public enum PushNotificationProvider
    {
        None,

        OneSignal
    }
}

namespace EasyMobile.Internal
{
    /// <summary>
    /// These method names match Unity's MonoBehaviour messages, so a MonoBehaviour implementing
    /// this interface has them called by the engine directly.
    /// </summary>
    public interface IAppLifecycleHandler
    {
        void OnApplicationFocus(bool isFocus);

        void OnApplicationPause(bool isPaused);

        void OnApplicationQuit();
    }
}
