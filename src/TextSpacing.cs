/*
 * Widens the spacing between UI text characters by shifting each glyph's mesh vertices right in
 * proportion to the glyph's position, then writing them back to the vertex helper.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
[AddComponentMenu("UI/Effects/TextSpacing")]
public class TextSpacing : BaseMeshEffect{
	public float _textSpacing = 1.0f;
	
	public override void ModifyMesh(VertexHelper vh)
	{
		if (!IsActive() || vh.currentVertCount == 0)
		{
			return;
		}
		List<UIVertex> vertexes=new List<UIVertex>();
		vh.GetUIVertexStream(vertexes);    
		int vertNum = vh.currentIndexCount;
		// Starting at 6 leaves the first glyph in place, and glyph n moves by n times
		// _textSpacing.
		for (int i = 6; i < vertNum; i++)
		{
			UIVertex temp = vertexes[i];
			// 横坐标会随着字符的增加而增加  
			temp.position += new Vector3(_textSpacing * (i / 6), 0, 0);
			vertexes[i] = temp;
			// Each glyph has six stream vertices over four quad vertices, so stream 10 maps to
			// quad vertex 1*4+4-1 = 7.
			if (i % 6 <= 2)
			{
				vh.SetUIVertex(temp, (i / 6) * 4 + i % 6);
			}
			if (i % 6 == 4)
			{
				vh.SetUIVertex(temp, (i / 6) * 4 + i % 6 - 1);
			}
		}
	}
}
