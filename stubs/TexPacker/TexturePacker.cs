// Stand-in for the texture channel packer (TexPacker): writes chosen channels of up to four input textures into one RGBA texture, pixel by pixel.
using System.Collections.Generic;
using UnityEngine;

namespace TexPacker
{
    /// <summary>
    /// Packs the enabled channels of up to four inputs into a linear RGBA32 texture with mipmaps,
    /// on the CPU. The output size is the largest input width and height. Each channel is
    /// nearest-neighbour scaled into its chosen output slot and inverted if asked. Later inputs
    /// overwrite earlier ones in the same slot. Slots nobody writes stay 0, except alpha, which
    /// starts at 1.
    /// </summary>
    public enum TextureChannel
    {
        Red,
        Green,
        Blue,
        Alpha
    }

    public class TextureChannelInput
    {
        public bool enabled;
        public TextureChannel output;
        public bool invert;
    }

    public class TextureInput
    {
        public Texture2D texture;

        private readonly Dictionary<TextureChannel, TextureChannelInput> inputs = new Dictionary<TextureChannel, TextureChannelInput>();

        public void SetChannelInput(TextureChannel channel, TextureChannelInput channelInput)
        {
            inputs[channel] = channelInput;
        }

        internal TextureChannelInput GetChannelInput(TextureChannel channel)
        {
            return inputs.TryGetValue(channel, out TextureChannelInput channelInput) ? channelInput : null;
        }
    }

    public class TexturePacker
    {
        private readonly List<TextureInput> inputs = new List<TextureInput>();

        public void Initialize()
        {
            inputs.Clear();
        }

        public void Add(TextureInput input)
        {
            if (input != null && inputs.Count < 4)
            {
                inputs.Add(input);
            }
        }

        public Texture2D Create()
        {
            int width = 1;
            int height = 1;
            foreach (TextureInput input in inputs)
            {
                if (input.texture != null)
                {
                    width = Mathf.Max(width, input.texture.width);
                    height = Mathf.Max(height, input.texture.height);
                }
            }

            var packed = new float[width * height * 4];
            for (int i = 0; i < width * height; i++)
            {
                packed[i * 4 + 3] = 1f;
            }

            foreach (TextureInput input in inputs)
            {
                Texture2D texture = input.texture;
                if (texture == null || texture.width == 0 || texture.height == 0)
                {
                    continue;
                }
                Color[] source = texture.GetPixels();
                int sw = texture.width;
                int sh = texture.height;
                for (int c = 0; c < 4; c++)
                {
                    TextureChannelInput channelInput = input.GetChannelInput((TextureChannel)c);
                    if (channelInput == null || !channelInput.enabled)
                    {
                        continue;
                    }
                    int output = (int)channelInput.output;
                    for (int y = 0; y < height; y++)
                    {
                        int sy = y * sh / height;
                        for (int x = 0; x < width; x++)
                        {
                            float value = source[sy * sw + x * sw / width][c];
                            packed[(y * width + x) * 4 + output] = channelInput.invert ? 1f - value : value;
                        }
                    }
                }
            }

            var colors = new Color[width * height];
            for (int i = 0; i < colors.Length; i++)
            {
                colors[i] = new Color(packed[i * 4], packed[i * 4 + 1], packed[i * 4 + 2], packed[i * 4 + 3]);
            }
            var result = new Texture2D(width, height, TextureFormat.RGBA32, true, true);
            result.SetPixels(colors);
            result.Apply();
            return result;
        }
    }
}
