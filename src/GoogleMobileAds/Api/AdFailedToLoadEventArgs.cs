/*
 * Event arguments that carry a single settable Message string.
 */
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class AdFailedToLoadEventArgs : System.EventArgs
    {
        public AdFailedToLoadEventArgs()
        {
        }
        public string Message { get; set; }
    }
}
