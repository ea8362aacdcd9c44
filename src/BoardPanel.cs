using UnityEngine;

/// <summary>
/// The panel of one board cell: its kind (pnd), strength and visuals. defaultPanel is the plain
/// back tile with the cell's PanelTracker; frontPanel the kind's own look, if it has one.
/// </summary>
public class BoardPanel {
	public int durability;
	public GameObject frontPanel;
	public GameObject backPanel;
	public GameObject defaultPanel;
	public Board master;
	public PanelDefinition pnd;

	public BoardPanel(Board master) {
		this.master = master;
	}

	/// <summary>
	/// Gives the cell a new panel kind; skinNum picks the front look (0: by strength). A solid kind
	/// takes the cell's piece away.
	/// </summary>
	public void setType(PanelDefinition newType, int strength, int skinNum) {
		pnd = newType;
		durability = strength;
		createPanels(skinNum);
		if (pnd.isSolid(this) && master.piece != null) {
			master.piece.removePiece();
		}
		pnd.onPanelCreate(this);
		master.gm.notifyBoardHasChanged();
	}

	void createPanels(int skinNum) {
		GameManager gm = master.gm;
		if (defaultPanel == null && !(pnd is EmptyPanel) && gm.panelTypes[0].skin.Length > 0) {
			defaultPanel = place(gm.panelTypes[0].skin[0], 2f);
			PanelTracker pt = defaultPanel.GetComponent<PanelTracker>();
			if (pt == null) {
				pt = defaultPanel.AddComponent<PanelTracker>();
			}
			pt.arrayRef = master.arrayRef;
		}
		if (frontPanel != null) {
			Object.Destroy(frontPanel);
			frontPanel = null;
		}
		if (!(pnd is BasicPanel) && pnd.skin != null && pnd.skin.Length > 0) {
			int i = skinNum > 0 ? skinNum : durability - 1;
			frontPanel = place(pnd.skin[Mathf.Clamp(i, 0, pnd.skin.Length - 1)], -1f);
		}
	}

	GameObject place(GameObject prefab, float z) {
		GameObject go = Object.Instantiate(prefab);
		go.transform.parent = master.gm.transform;
		go.transform.position = master.position + new Vector3(0, 0, z);
		JMFUtils.autoScale(go);
		go.SetActive(true);
		return go;
	}

	/// <summary>A hit on the cell; a used-up panel becomes a plain tile.</summary>
	public void gotHit() {
		used(pnd.gotHit(this));
	}

	/// <summary>A match or booster next to the cell.</summary>
	public void splashDamage() {
		used(pnd.splashDamage(this));
	}

	void used(bool cleared) {
		if (cleared) {
			setType(master.gm.panelTypes[0], 0, 0);
		}
	}

	public bool allowsGravity() { return pnd.allowsGravity(this); }
	public bool isMatchable() { return pnd.isMatchable(this); }
	public bool isSwitchable() { return pnd.isSwitchable(this); }
	public bool isSolid() { return pnd.isSolid(this); }
	public bool isDestructible() { return pnd.isDestructible(this); }
	public bool isStealable() { return pnd.isStealable(this); }
	public bool isFillable() { return pnd.isFillable(this) && !pnd.isSolid(this); }
}
