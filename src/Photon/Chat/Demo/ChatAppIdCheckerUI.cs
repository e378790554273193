/*
 * Support code for the Photon Chat demo UI: an extension that builds ChatAppSettings from the PUN
 * AppSettings, a clickable channel label that asks the ChatGui to show its channel, and a checker
 * that warns in the UI when no Chat AppId is configured.
 */
using ExitGames.Client.Photon;
using Photon.Pun;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Photon.Realtime;

namespace Photon.Chat.Demo
{
    public static class AppSettingsExtensions
    {
        /// <summary>
        /// Region and server are copied only when a specific one is set and are otherwise passed as
        /// null; the port is narrowed to ushort.
        /// </summary>
        public static ChatAppSettings GetChatSettings(this AppSettings appSettings)
        {
            return new ChatAppSettings()
            {
                AppIdChat = appSettings.AppIdChat,
                AppVersion = appSettings.AppVersion,
                FixedRegion = appSettings.IsBestRegion ? null : appSettings.FixedRegion,
                NetworkLogging = appSettings.NetworkLogging,
                Protocol = appSettings.Protocol,
                EnableProtocolFallback = appSettings.EnableProtocolFallback,
                Server = appSettings.IsDefaultNameServer ? null : appSettings.Server,
                Port = (ushort)appSettings.Port
            };
        }
    }

    #region UI Classes
    public class ChannelSelector : MonoBehaviour, IPointerClickHandler
    {
        public string Channel;

        public void SetChannel(string channel)
        {
            this.Channel = channel;
            this.GetComponentInChildren<Text>().text = this.Channel;
        }

        /// <summary>
        /// Needs a ChatGui in the scene, because FindObjectOfType searches for it again on every
        /// click.
        /// </summary>
        public void OnPointerClick(PointerEventData eventData)
        {
            FindObjectOfType<ChatGui>().ShowChannel(this.Channel);
        }
    }

    /// <summary>
    /// ExecuteInEditMode makes Update run in the editor too, so the warning appears without
    /// entering Play mode.
    /// </summary>
    [ExecuteInEditMode]
    public class ChatAppIdCheckerUI : MonoBehaviour
    {
        public Text Description;

        public void Update()
        {
            if (string.IsNullOrEmpty(PhotonNetwork.PhotonServerSettings.AppSettings.AppIdChat))
            {
                if (this.Description != null)
                {
                    this.Description.text = "<Color=Red>WARNING:</Color>\nPlease setup a Chat AppId in the PhotonServerSettings file.";
                }
            }
            else if (this.Description != null)
            {
                this.Description.text = string.Empty;
            }
        }
    }
    #endregion
}
