// Stands in for the SocialConnector plug-in: prints what the phone's share sheet would receive.
using System;

namespace SocialConnector
{
    public static class SocialConnector
    {
        public static void Share(string text, string url, string imagePath)
        {
            Console.WriteLine("[share] " + (text ?? "").Replace("\n", " / ") + (string.IsNullOrEmpty(url) ? "" : " " + url));
            if (!string.IsNullOrEmpty(imagePath)) Console.WriteLine("[share] image: " + imagePath);
        }
    }
}
