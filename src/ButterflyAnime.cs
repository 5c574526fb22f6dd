/*
 * Recolours the first butterfly sprite to one of four fixed colours.
 */
using UnityEngine;

public class ButterflyAnime : MonoBehaviour {
	public tk2dSprite[] butterfly;
	
	void ChangeColorToOrenge(){// オレンジ色への変化 
		// Channels are written as 0-255 over 255 to fit Unity's 0-1 range, so 153 gives 0.6.
		butterfly[0].color = new Color (255f / 255f, 153f / 255f, 43f / 255f,255f / 255f);
	}

	void ChangeColorToSkyBlue(){ // ライトブルー（スカート１）への変化
		butterfly[0].color = new Color (43f / 255f, 229f / 255f, 255f / 255f,255f / 255f);
	}
	void ChangeColorToYellow(){ // ライトイエロー（スカート３）への変化
		butterfly[0].color = new Color (255f / 255f, 249f / 255f, 43f / 255f, 255f / 255f);
	}
	void ChangeColorToRed(){ // レッド（リボン）への変化
		butterfly[0].color = new Color (255f / 255f, 48f / 255f, 43f / 255f, 255f / 255f);
	}
}
