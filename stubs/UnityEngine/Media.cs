// Stand-in for Unity's sound, particles, GUI textures and WWW downloads.
// Sounds print that they play; WWW makes a real HTTP GET, through the http_proxy setting where one is set.
using System;
using System.Net.Http;
using System.Text;

namespace UnityEngine
{
    public class AudioSource : Component
    {
        public bool mute;
        public bool isPlaying;
        public float volume = 1;

        public void Play()
        {
            isPlaying = true;
            Debug.Log(name + " plays");
        }
    }

    public class ParticleEmitter : Component
    {
        public bool emit;
    }

    public class Texture2D
    {
        public byte[] data;
    }

    public struct Rect
    {
        public float x;
        public float y;
        public float width;
        public float height;
    }

    public class GUITexture : Behaviour
    {
        public Texture2D texture;
        public Rect pixelInset;

        public bool HitTest(Vector3 point)
        {
            return point.x >= pixelInset.x && point.x < pixelInset.x + pixelInset.width
                && point.y >= pixelInset.y && point.y < pixelInset.y + pixelInset.height;
        }
    }

    public class WWW
    {
        public string text = string.Empty;
        public string error;
        public Texture2D texture;

        /// <summary>
        /// The download finishes inside this constructor and blocks the caller. Unity's WWW instead
        /// returns at once and fills text, error and texture when isDone turns true.
        /// </summary>
        public WWW(string url)
        {
            try
            {
                using (HttpClient client = new HttpClient())
                {
                    HttpResponseMessage response = client.GetAsync(url).Result;
                    byte[] bytes = response.Content.ReadAsByteArrayAsync().Result;
                    text = Encoding.UTF8.GetString(bytes);
                    texture = new Texture2D { data = bytes };
                    if (!response.IsSuccessStatusCode)
                        error = (int)response.StatusCode + " " + response.ReasonPhrase;
                }
            }
            catch (Exception e)
            {
                error = e.GetBaseException().Message;
            }
        }
    }
}
