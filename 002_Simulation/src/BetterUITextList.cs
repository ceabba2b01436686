using System.Collections.Generic;
using System.Text;
using UnityEngine;

internal class BetterUITextList : MonoBehaviour
{
	public UILabel textLabel;
	public int lineHeight = 20;
	public int maxEntries = 50;

	private readonly List<string> _lines = new List<string>();
	private float _scrollValue;

	public float scrollValue
	{
		get { return _scrollValue; }
		set
		{
			_scrollValue = Mathf.Clamp01(value);
			UpdateVisibleText();
		}
	}

	public void Add(string text)
	{
		_lines.Add(text);
		while (maxEntries > 0 && _lines.Count > maxEntries)
		{
			_lines.RemoveAt(0);
		}
		UpdateVisibleText();
	}

	public int GetLineHeight()
	{
		return lineHeight;
	}

	public int GetScrollHeight()
	{
		int hiddenLines = _lines.Count - GetVisibleLineCount();
		return hiddenLines > 0 ? hiddenLines * lineHeight : 0;
	}

	private int GetVisibleLineCount()
	{
		if (textLabel == null || lineHeight <= 0)
		{
			return _lines.Count;
		}
		return Mathf.Max(1, textLabel.height / lineHeight);
	}

	private void UpdateVisibleText()
	{
		if (textLabel == null)
		{
			return;
		}
		int visibleLines = GetVisibleLineCount();
		int hiddenLines = Mathf.Max(0, _lines.Count - visibleLines);
		int firstLine = Mathf.RoundToInt(_scrollValue * hiddenLines);
		StringBuilder builder = new StringBuilder();
		for (int i = firstLine; i < _lines.Count && i < firstLine + visibleLines; i++)
		{
			if (builder.Length > 0)
			{
				builder.Append('\n');
			}
			builder.Append(_lines[i]);
		}
		textLabel.text = builder.ToString();
	}
}
