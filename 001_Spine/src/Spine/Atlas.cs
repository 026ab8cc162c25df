/*
 * Spine texture settings for filtering, wrap mode and pixel format, plus the TextureLoader
 * contract that loads a texture for an atlas page from a path and unloads it.
 */
using System;

namespace Spine
{
    public enum TextureFilter
    {
	    Nearest, Linear, MipMap, MipMapNearestNearest, MipMapLinearNearest, MipMapNearestLinear, MipMapLinearLinear
    }

    public enum TextureWrap
    {
	    MirroredRepeat, ClampToEdge, Repeat
    }

    public enum Format
    {
        Alpha, Intensity, LuminanceAlpha, RGB565, RGBA4444, RGB888, RGBA8888
    }
	
	public interface TextureLoader {
		void Load (AtlasPage page, String path);
		void Unload (Object texture);
	}
}
