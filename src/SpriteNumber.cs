/*
 * Draws a digit string as a row of sprite child objects centred on this transform. Set removes the
 * old children, adds up each digit sprite's texture width, then places the digits left to right.
 * Digit sprites come from sp and are cached in a dictionary on the first lookup.
 */
using UnityEngine;
using System.Collections.Generic;

public class SpriteNumber : MonoBehaviour
{
    // エディター上でスプライトを指定する
    public List<Sprite> sp;

    // 全体スプライト
    private Dictionary<int, Sprite> _Sprite;

    // スプライトを読み込む（初回のみ）

    private void LoadSprite()
    {
        // スプライト作成
        _Sprite = new Dictionary<int, Sprite>();

        // sp must hold at least ten sprites, ordered so that sp[d] is the sprite for digit d.
        for (int i = 0; i < 10; i++)
        {
            _Sprite.Add(i, sp[i]);
        }

    }

    // スプライトを取得
    private Sprite GetSprite(int number)
    {
        if (number < 0 || number > 9)
        {
            return null;
        }
        
        if (_Sprite == null)
        {
            LoadSprite();   
        }

        Sprite sprite = null;
        _Sprite.TryGetValue(number, out sprite);

        return sprite;
    }

    // ナンバーの全体の横幅を取得
    private float GetNumberWidth(string number)
    {
        float all = 0f;
        for (int i = 0; i < number.Length; i++)
        {
            int num = int.Parse(number.Substring(i, 1));
            Sprite sprite = GetSprite(num);
			all += sprite.texture.width;
        }
        return all;
    }

	// 数値をセットする
    public void Set(string number)
    {
		foreach(Transform child in transform){
			// Destroy takes effect at the end of the frame, so the old digits are still children
			// while the new ones are added.
			Destroy(child.gameObject);
		}

        int count = number.Length;
		// Pixel widths are divided by 100 to get units. For "12" with widths of 40 and 60 px:
		// total 1.0, start at -0.5, the "1" is placed at -0.3, and the "2" at -0.5+0.4+0.3 = 0.2,
		// which centres the row.
		float all_width = GetNumberWidth(number) / 100f;
        float setX = -all_width / 2;
        float offset = 0f;
        for (int i = 0; i < count; i++)
        {
            int num = int.Parse(number.Substring(i, 1));
            Sprite sprite = GetSprite(num);
            GameObject numberObject = new GameObject(num.ToString());
            SpriteRenderer render = numberObject.AddComponent<SpriteRenderer>();
            render.sprite = sprite;
            numberObject.transform.parent = transform;
			float width = sprite.texture.width / 100f;
            numberObject.transform.localPosition = new Vector3(setX + offset + (width / 2), 0);
            offset += width;
        }

    }

}
