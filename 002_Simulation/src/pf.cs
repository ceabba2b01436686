using System.Collections.Generic;
using Svelto.Command;
using UnityEngine;

internal abstract class pf : ICommand
{
	public ICommand Configure(Texture2D mainTexture, IDictionary<string, Rect> mainRects, Texture2D iconTexture, IDictionary<string, Rect> iconRects)
	{
		irb = mainTexture;
		irc = mainRects;
		ird = iconTexture;
		ire = iconRects;
		return this;
	}

	public virtual void Execute()
	{
	}

	protected Texture2D irb;

	protected IDictionary<string, Rect> irc;

	protected Texture2D ird;

	protected IDictionary<string, Rect> ire;
}
