using System.Collections.Generic;

/// <summary>
/// The warriors of one side of a battlefield, by the global index the battle gave them, in the
/// order they were added.
/// </summary>
public class WarriorList
{
    public Dictionary<int, Warrior> m_Warriors = new Dictionary<int, Warrior>();

    /// <summary>
    /// The side's nIndex-th warrior (0 is the first added); null past the end.
    /// </summary>
    public Warrior GetWarriorAt(int nIndex)
    {
        if (nIndex < 0)
        {
            return null;
        }
        int i = 0;
        foreach (Warrior kWarrior in m_Warriors.Values)
        {
            if (i == nIndex)
            {
                return kWarrior;
            }
            ++i;
        }
        return null;
    }

    public int GetWarriorCount()
    {
        return m_Warriors.Count;
    }
}
