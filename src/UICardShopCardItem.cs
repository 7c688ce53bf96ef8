/*
 * Stores a parent UICardShop given through SetParent; its other methods have empty bodies.
 */
using UnityEngine;

public class UICardShopCardItem : MonoBehaviour
{
    private UICardShop m_kParent;

    private void Start()
    {
    }

    private void Update()
    {
    }

    public void SetCardShopID(int id)
    {
    }

    public void SetParent(UICardShop parent)
    {
        m_kParent = parent;
    }

    private void OnClick()
    {
    }
}
