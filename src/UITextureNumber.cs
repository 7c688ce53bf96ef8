/*
 * Draws an integer as a row of cloned digit sprites made from a template, going rightward or, when
 * m_bNavRight is false, leftward from the origin. SetNumber clears the old clones and rebuilds
 * them, and SetColor tints every sprite.
 */
using System.Collections.Generic;
using UnityEngine;

public class UITextureNumber : MonoBehaviour {
    public UISprite m_kNumSprite;
    public bool m_bNavRight;
    private int m_nNumber;
    private float m_fItemGap = 0.08f;

	void Start () {
        // MakeTextureNumbers drops the last character of this name and appends each digit to what
        // remains.
        m_kNumSprite.spriteName = "0";
	}

    void Update()
    {
        
    }
	
    private void MakeTextureNumbers()
    {
        string strNumber = m_nNumber.ToString();
        m_kNumSprite.gameObject.SetActive(true);
        // The step is the template width times 1 plus the gap: a scale of 20 with a gap of 0.08
        // gives 21.6.
        float itemGap = m_kNumSprite.transform.localScale.x*(1f + m_fItemGap);
        Vector3 itemScale = m_kNumSprite.transform.localScale;
        Vector3 navDir;
        List<string> charPiece = new List<string>();
        if (m_bNavRight)
        {
            navDir = Vector3.right;
            for (int i = 0; i < strNumber.Length; ++i)
                charPiece.Add(strNumber.Substring(i, 1));
        }
        else
        {
            // Leftward rows add the digits last first, so 305 places 5 at 0, 0 at -21.6 and 3 at
            // -43.2, which keeps the row ending at the origin.
            navDir = Vector3.left;
            for (int i = strNumber.Length - 1; i >= 0; --i)
                charPiece.Add(strNumber.Substring(i, 1));
        }
        string spriteName = m_kNumSprite.spriteName.Substring(0, m_kNumSprite.spriteName.Length-1);
        for (int i = 0; i < charPiece.Count; ++i)
        {
            GameObject obj = NGUITools.AddChild(gameObject, m_kNumSprite.gameObject);
            obj.transform.localPosition = Vector3.zero + i * itemGap * navDir;
            obj.GetComponent<UISprite>().spriteName = spriteName + charPiece[i];
            obj.transform.localScale = itemScale;
            obj.GetComponent<UISprite>().MakePixelPerfect();
        }
        // The template is hidden again once all clones exist.
        m_kNumSprite.gameObject.SetActive(false);
    }

    public void SetColor(Color c)
    {
        bool bActive = gameObject.activeSelf;
        // Made active for a moment because GetComponentsInChildren skips inactive objects.
        gameObject.SetActive(true);
        foreach (UISprite item in gameObject.GetComponentsInChildren<UISprite>())
            item.color = c;
        gameObject.SetActive(bActive);
    }

    public void SetNumber(int nNumber, float fItemGapPercent)
    {
        // Passing the number already shown returns at once, so a new gap alone does not rebuild
        // the row.
        if (nNumber == m_nNumber)
            return;
        // The template is deactivated first so the search below skips it and only the old digit
        // clones are destroyed. Because Destroy is deferred, the new digits are added before the
        // old ones vanish.
        m_kNumSprite.gameObject.SetActive(false);
        m_fItemGap = fItemGapPercent;
        m_nNumber = nNumber;
        bool bActive = gameObject.activeSelf;
        gameObject.SetActive(true);
        foreach (UISprite item in gameObject.GetComponentsInChildren<UISprite>())
        {
            Destroy(item.gameObject);
        }
        MakeTextureNumbers();
        // The object's earlier active state is restored here.
        gameObject.SetActive(bActive);
    }
}
