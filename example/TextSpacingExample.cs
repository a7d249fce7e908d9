using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// TextSpacing on a UI text, rebuilt as Unity's UI hands a graphic's mesh to its mesh effects: prints each
/// glyph's left x with the effect off, then on.
/// </summary>
public static class TextSpacingExample
{
    public static Text Build(string text, float spacing)
    {
        GameObject canvas = Host.Root("Canvas");
        Text label = Host.Add<Text>("Text", canvas.transform);
        label.text = text;
        label.gameObject.AddComponent<TextSpacing>()._textSpacing = spacing;
        canvas.SetActive(true);
        return label;
    }

    public static float[] GlyphXs(Text label)
    {
        label.Rebuild();
        return Enumerable.Range(0, label.vertices.Count / 4).Select(i => label.vertices[i * 4].position.x).ToArray();
    }

    public static int Run(string[] args)
    {
        Text label = Build(args.Length > 0 ? args[0] : "ABCD", args.Length > 1 ? float.Parse(args[1], CultureInfo.InvariantCulture) : 1f);
        TextSpacing effect = label.GetComponent<TextSpacing>();
        effect.enabled = false;
        Console.WriteLine("before: " + string.Join(" ", GlyphXs(label)));
        effect.enabled = true;
        Console.WriteLine("after:  " + string.Join(" ", GlyphXs(label)));
        return 0;
    }
}
