// test shaders
textures/test/glow
{
	qer_editorimage textures/test/glow.jpg
	{
		map $lightmap
	}
	{
		map textures/test/glow.jpg
		blendFunc GL_DST_COLOR GL_ZERO
	}
	{
		map textures/test/glow_fx.tga
		blendfunc add
	}
}

textures/test/sky
{
	surfaceparm sky
	skyparms env/test/sky 512 -
}
