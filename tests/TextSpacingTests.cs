/*
 * Checks a text spacing effect on a four-glyph label by comparing its mesh vertex positions with
 * the effect disabled and enabled, calling Fresh.Reset at the start of each test.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class TextSpacingTests
{
    [Fact]
    public void GlyphNMovesRightByNTimesTheSpacingAndTheFirstStays()
    {
        Fresh.Reset();
        Text label = TextSpacingExample.Build("ABCD", 2f);
        TextSpacing effect = label.GetComponent<TextSpacing>();
        effect.enabled = false;
        label.Rebuild();
        // The list is copied so these unspaced positions survive the second rebuild.
        List<UIVertex> before = new List<UIVertex>(label.vertices);
        effect.enabled = true;
        label.Rebuild();
        Assert.Equal(16, label.vertices.Count);
        for (int v = 0; v < before.Count; v++)
        {
            // Four vertices make one glyph, so v / 4 is the glyph index: vertex 9 is glyph 2 and
            // moves 4 units right.
            Assert.Equal(before[v].position + new Vector3(2f * (v / 4), 0, 0), label.vertices[v].position);
        }
    }

    [Fact]
    public void AnInactiveEffectLeavesTheMeshAsItWas()
    {
        Fresh.Reset();
        Text label = TextSpacingExample.Build("ABCD", 2f);
        label.GetComponent<TextSpacing>().enabled = false;
        // With the effect disabled, the glyphs sit 14 apart, with no extra 2 added per glyph.
        Assert.Equal(new float[] { 0, 14, 28, 42 }, TextSpacingExample.GlyphXs(label));
    }
}
