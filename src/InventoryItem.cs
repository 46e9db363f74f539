/*
 * Holds one inventory item's display data as a Unity asset: localisation keys for its name and
 * description, atlas and icon names, a UV offset, and the PrizeCommand that applies its effect.
 * The strings and the offset are serialised. The command and the cached name hash are not, so
 * after loading both must be restored: the hash through CalculateItemHashName, which every
 * initialiser here calls last, and the command through the settable property. Other code finds
 * items by comparing itemNameHash rather than strings, so the hash must be recalculated whenever
 * m_nameKey changes.
 */
using System;
using UnityEngine;

[Serializable]
public class InventoryItem : ScriptableObject
{
    [SerializeField]
    private string m_nameKey;

    [SerializeField]
    private string m_atlasName;

    [SerializeField]
    private string m_atlasIcon;

    [SerializeField]
    private string m_descriptionKey;

    [SerializeField]
    private Vector2 m_offsetUV;
	
	private PrizeCommand m_command;

    /// <summary>
    /// Cached m_nameKey.GetHashCode(); it stays 0 on a fresh instance until a hash is calculated
    /// from a non-null name.
    /// </summary>
    private int m_itemNameHash;

    public void Initialize(string i_itemName, string i_atlasName, string i_atlasIcon, string i_keyDescription, float i_uvOffsetX, float i_uvOffsetY, ref PrizeCommand ow_command)
    {
        m_nameKey = i_itemName;
        m_atlasName = i_atlasName;
        m_atlasIcon = i_atlasIcon;
        m_descriptionKey = i_keyDescription;
        m_offsetUV.x = i_uvOffsetX;
        m_offsetUV.y = i_uvOffsetY;
        // The ref parameter is only read and never reassigned here.
        m_command = ow_command;

        this.CalculateItemHashName();
    }

    public void CopyInitializer(InventoryItem i_other)
    {
        m_nameKey = i_other.m_nameKey;
        m_atlasName = i_other.m_atlasName;
        m_atlasIcon = i_other.m_atlasIcon;
        m_descriptionKey = i_other.m_descriptionKey;
        m_offsetUV.x = i_other.m_offsetUV.x;
        m_offsetUV.y = i_other.m_offsetUV.y;
        // PrizeCommand is a class, so both items now share one command object rather than separate
        // copies.
        m_command = i_other.m_command;

        this.CalculateItemHashName();
    }

    /// <summary>
    /// Blanks the four strings only; the UV offset and the command keep their previous values.
    /// </summary>
    public void Initialize()
    {
        m_nameKey = string.Empty;
        m_atlasIcon = string.Empty;
        m_atlasName = string.Empty;
        m_descriptionKey = string.Empty;

        this.CalculateItemHashName();
    }

    public void CalculateItemHashName()
    {
        // A null name leaves the previous hash in place rather than throwing.
        if (m_nameKey != null)
        {
            m_itemNameHash = m_nameKey.GetHashCode();
        }
    }

    public string nameKey
    {
        get
        {
            return m_nameKey;
        }
    }

    public string atlasIcon
    {
        get
        {
            return m_atlasIcon;
        }
    }

    public string descriptionKey
    {
        get
        {
            return m_descriptionKey;
        }
    }

	public PrizeCommand command
	{
		get
		{
			return m_command;
		}
		set
		{
			m_command = value;
		}
	}

    public int itemNameHash
    {
        get
        {
            return m_itemNameHash;
        }
    }
}
