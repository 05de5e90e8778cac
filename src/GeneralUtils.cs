/*
 * Three independent static helpers with no shared state. One tells whether a file can be opened
 * for exclusive read-write access, one tells whether a web page can be fetched, and one picks a
 * random known color, leaving out a fixed list of white, near-white, black and several system
 * colors. The empty constructor does nothing, since every member is static.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Net;

namespace PFSearch
{
    public class GeneralUtils
    {
        public GeneralUtils()
        {

        }
        /// <summary>
        /// Returns true when opening the file for read-write with no sharing throws an IOException,
        /// which includes FileNotFoundException. Other exceptions, such as
        /// UnauthorizedAccessException for a read-only file, are not caught and reach the caller. A
        /// successful open is closed at once, so the check leaves no handle behind.
        /// </summary>
        public static bool IsFileLocked(string fileName)
        {
            FileInfo file = new FileInfo(fileName);
            FileStream stream = null;

            try
            {
                stream = file.Open(FileMode.Open, FileAccess.ReadWrite, FileShare.None);
            }
            catch (IOException)
            {
                //the file is unavailable because it is:
                //still being written to
                //or being processed by another thread
                //or does not exist (has already been processed)
                return true;
            }
            finally
            {
                if (stream != null)
                    stream.Close();
            }

            //file is not locked
            return false;
        }


        /// <summary>
        /// Opens a response stream to a fixed public URL and disposes it unread; any exception,
        /// from a name lookup failure to a timeout, yields false. The call blocks until the server
        /// answers or the request fails.
        /// </summary>
        public static bool IsInternetConnectionAvailable()
        {
            try
            {
                using (WebClient client = new WebClient())
                {
                    using (client.OpenRead("http://www.google.com"))
                        return true;
                }
            }
            catch
            {
                return false;
            }

        }

        public static System.Drawing.Color GetRandomColor()
        {
            var skipColors = new[]{
            System.Drawing.KnownColor.White,
            System.Drawing.KnownColor.WhiteSmoke,
            System.Drawing.KnownColor.Transparent,
            System.Drawing.KnownColor.NavajoWhite,
            System.Drawing.KnownColor.GhostWhite,
            System.Drawing.KnownColor.FloralWhite,
            System.Drawing.KnownColor.AntiqueWhite,
            System.Drawing.KnownColor.Black,
            System.Drawing.KnownColor.ControlDarkDark,
            System.Drawing.KnownColor.ControlDark,
            System.Drawing.KnownColor.Window,
            System.Drawing.KnownColor.Transparent,
            System.Drawing.KnownColor.Snow,
            System.Drawing.KnownColor.SeaShell,
            System.Drawing.KnownColor.OldLace,
            System.Drawing.KnownColor.MintCream,
            System.Drawing.KnownColor.MenuBar,
            System.Drawing.KnownColor.MenuHighlight,
            System.Drawing.KnownColor.Info,
            System.Drawing.KnownColor.Ivory,
            System.Drawing.KnownColor.InfoText,
            System.Drawing.KnownColor.HotTrack,
            System.Drawing.KnownColor.Honeydew,
            System.Drawing.KnownColor.HighlightText,
            System.Drawing.KnownColor.GradientActiveCaption,
            System.Drawing.KnownColor.GradientInactiveCaption,
            System.Drawing.KnownColor.Desktop,
            System.Drawing.KnownColor.Cornsilk,
            System.Drawing.KnownColor.ButtonHighlight,
            System.Drawing.KnownColor.Azure,
            System.Drawing.KnownColor.AliceBlue,
            System.Drawing.KnownColor.ActiveCaptionText,
            System.Drawing.KnownColor.ButtonHighlight,
            System.Drawing.KnownColor.MenuText,
            System.Drawing.KnownColor.WindowFrame,
            System.Drawing.KnownColor.WindowText
            
            
        };

            // Every KnownColor value not in skipColors becomes a candidate, and one candidate is
            // chosen with equal chance.
            var allColors = (System.Drawing.KnownColor[])Enum.GetValues(typeof(System.Drawing.KnownColor));
            var good = new List<System.Drawing.KnownColor>();

            foreach (var knownColor in allColors)
            {
                if (!skipColors.Contains(knownColor))
                {
                    good.Add(knownColor);
                }
            }

            var rnd = new Random();
            var value = good[rnd.Next(good.Count)];
            return System.Drawing.Color.FromKnownColor(value);
        }

    }
}
