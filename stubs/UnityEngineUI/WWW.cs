// Stand-in for the Unity engine (UnityEngine): WWW, a real HTTP GET through .NET's HttpClient (which honours HTTP_PROXY).
using System;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW : CustomYieldInstruction
    {
        /// <summary>
        /// The 10-second timeout is fixed by this stub; Unity's WWW has no timeout setting.
        /// </summary>
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };

        volatile bool done;
        byte[] answer = new byte[0];
        string failure;

        public WWW(string url)
        {
            Task.Run(() => Fetch(url));
        }

        async Task Fetch(string url)
        {
            try
            {
                using (HttpResponseMessage response = await client.GetAsync(url))
                {
                    answer = await response.Content.ReadAsByteArrayAsync();
                    if (!response.IsSuccessStatusCode)
                    {
                        failure = (int)response.StatusCode + " " + response.ReasonPhrase;
                    }
                }
            }
            catch (Exception e)
            {
                failure = e.Message;
            }
            finally
            {
                done = true;
            }
        }

        public override bool keepWaiting
        {
            get { return !done; }
        }

        public bool isDone
        {
            get { return done; }
        }

        public string error
        {
            get { return done ? failure : null; }
        }

        public byte[] bytes
        {
            get { return done ? answer : new byte[0]; }
        }

        public string text
        {
            get { return Encoding.UTF8.GetString(bytes); }
        }

        // A texture the size the PNG or JPEG header gives; null on failure or another format.
        public Texture2D texture
        {
            get
            {
                int width;
                int height;
                if (!done || failure != null || !ImageSize(answer, out width, out height))
                {
                    return null;
                }
                return new Texture2D(width, height);
            }
        }

        static bool ImageSize(byte[] data, out int width, out int height)
        {
            width = 0;
            height = 0;
            byte[] png = { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A };
            if (data.Length >= 24 && Starts(data, png) && Encoding.ASCII.GetString(data, 12, 4) == "IHDR")
            {
                width = BigEndian(data, 16, 4);
                height = BigEndian(data, 20, 4);
                return width > 0 && height > 0;
            }
            if (data.Length < 4 || data[0] != 0xFF || data[1] != 0xD8)
            {
                return false;
            }
            // JPEG: walk the marker segments to the first start-of-frame, which holds the size.
            int i = 2;
            while (i + 9 < data.Length)
            {
                if (data[i] != 0xFF)
                {
                    return false;
                }
                byte marker = data[i + 1];
                if (marker == 0xFF)
                {
                    i++;
                    continue;
                }
                bool frame = marker >= 0xC0 && marker <= 0xCF && marker != 0xC4 && marker != 0xC8 && marker != 0xCC;
                if (frame)
                {
                    height = BigEndian(data, i + 5, 2);
                    width = BigEndian(data, i + 7, 2);
                    return width > 0 && height > 0;
                }
                if (marker == 0xD8 || marker == 0x01 || (marker >= 0xD0 && marker <= 0xD7))
                {
                    i += 2;
                    continue;
                }
                i += 2 + BigEndian(data, i + 2, 2);
            }
            return false;
        }

        static bool Starts(byte[] data, byte[] prefix)
        {
            for (int i = 0; i < prefix.Length; i++)
            {
                if (data[i] != prefix[i])
                {
                    return false;
                }
            }
            return true;
        }

        static int BigEndian(byte[] data, int at, int count)
        {
            int value = 0;
            for (int i = 0; i < count; i++)
            {
                value = (value << 8) | data[at + i];
            }
            return value;
        }
    }
}
