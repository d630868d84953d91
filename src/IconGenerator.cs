/*
 * Loads an image file from disk into a point-filtered texture and wraps it as a sprite. The
 * path-based GetSprite reads all the bytes, decodes them into a texture, and builds a sprite
 * covering the whole texture with its pivot at the bottom-left corner.
 */
using System.IO;
using UnityEngine;

namespace UnLockTresureHunter
{
    public class IconGenerator
    {
        public Sprite GetSprite(string path, int width, int height)
        {
            var texture2D = ReadTexture(path, width, height);
            // LoadImage resizes the texture to the decoded image, so the rect takes the texture's
            // size after loading rather than the width and height passed in.
            return GetSprite(texture2D, new Rect(Vector2.zero.x, Vector2.zero.y, texture2D.width, texture2D.height), Vector2.zero);
        }

        public Sprite GetSprite(Texture2D texture2D, Rect rect, Vector2 pivot)
        {
            return Sprite.Create(texture2D, rect, pivot);
        }

        private byte[] ReadPngFile(string path)
        {
            BinaryReader binaryReader = new BinaryReader(new FileStream(path, FileMode.Open, FileAccess.Read));
            byte[] result = binaryReader.ReadBytes((int)binaryReader.BaseStream.Length);
            binaryReader.Close();
            return result;
        }

        private Texture2D ReadTexture(string path, int width, int height)
        {
            byte[] data = ReadPngFile(path);
            Texture2D texture2D = new Texture2D(width, height);
            ImageConversion.LoadImage(texture2D, data);
            texture2D.filterMode = FilterMode.Point;
            return texture2D;
        }
    }
}
