/*
 * Holds the encourage prefab's widgets for UIBattlefield to fill in.
 */
using UnityEngine;

public class UIBattlefieldEncourage : MonoBehaviour
{
	public	UITexture	m_kTextureEncourageWarrior = null;
	public	UILabel		m_kAddMoraleNum = null;
	public	UITexture m_kSuccess = null;
}
