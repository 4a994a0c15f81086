// Stand-in for the game's building and world-object classes (Piece, PieceTable, WearNTear, Door, Fireplace, CookingStation, Pickable, Sign, TombStone, Switch, LightLod, LightFlicker, PrivateArea, CraftingStation, Recipe), written from this project's callers; not the real game.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using TMPro;
using UnityEngine;

public class Piece : MonoBehaviour
{
  public enum PieceCategory
  {
    Misc = 0,
    Crafting = 1,
    BuildingWorkbench = 2,
    BuildingStonecutter = 3,
    Furniture = 4,
    Feasts = 5,
    Food = 6,
    Meads = 7,
    Max = 8,
    All = 100
  }

  public class Requirement
  {
    public ItemDrop m_resItem;
    public int m_amount = 1;
    public bool m_recover = true;
  }

  public string m_name = "";
  public PieceCategory m_category = PieceCategory.Misc;
  public CraftingStation m_craftingStation;
  public Requirement[] m_resources = new Requirement[0];
  public EffectList m_placeEffect = new EffectList();
  public bool m_canBeRemoved = true;
  public ZNetView m_nview;

  public void Awake()
  {
    m_nview = GetComponent<ZNetView>();
  }

  public long GetCreator() => m_nview != null && m_nview.IsValid() ? m_nview.GetZDO().GetLong(ZDOVars.s_creator, 0L) : 0L;

  public void SetCreator(long uid)
  {
    if (m_nview != null && m_nview.IsValid() && m_nview.IsOwner()) m_nview.GetZDO().Set(ZDOVars.s_creator, uid);
  }
}

public class PieceTable : MonoBehaviour
{
  public List<GameObject> m_pieces = new List<GameObject>();
  public List<Piece.PieceCategory> m_categories = new List<Piece.PieceCategory>();
  public List<string> m_categoryLabels = new List<string>();
  public HashSet<Piece> m_availablePieces = new HashSet<Piece>();
  public HashSet<Piece> m_enabledPieces = new HashSet<Piece>();
  // One list per entry of m_categories, in that order.
  public List<List<Piece>> m_availablePiecesByCategory = new List<List<Piece>>();

  // Every piece is listed (enabled); those the player knows (all with no placement cost or no known
  // list) and, when hiding unavailable ones, can pay for, are available and sorted into their
  // category. A piece's category is always in the table: the piece manager adds it with the piece.
  [MethodImpl(MethodImplOptions.NoInlining)]
  public void UpdateAvailable(HashSet<string> knownRecipies, Player player, bool hideUnavailable, bool noPlacementCost)
  {
    m_availablePieces.Clear();
    m_enabledPieces.Clear();
    m_availablePiecesByCategory.Clear();
    for (int i = 0; i < m_categories.Count; i++) m_availablePiecesByCategory.Add(new List<Piece>());
    foreach (var prefab in m_pieces)
    {
      var piece = prefab != null ? prefab.GetComponent<Piece>() : null;
      if (piece == null) continue;
      m_enabledPieces.Add(piece);
      bool known = noPlacementCost || knownRecipies == null || knownRecipies.Contains(piece.m_name);
      if (!known) continue;
      if (hideUnavailable && !noPlacementCost && player != null && !player.HaveRequirements(piece)) continue;
      m_availablePieces.Add(piece);
      m_availablePiecesByCategory[m_categories.IndexOf(piece.m_category)].Add(piece);
    }
  }
}

public class WearNTear : MonoBehaviour
{
  public Action m_onDestroyed;
  public EffectList m_destroyedEffect = new EffectList();
  public EffectList m_hitEffect = new EffectList();
  public EffectList m_switchEffect = new EffectList();

  // Broken or removed: the destroy callbacks run, the break effect is made, the object goes away.
  public void Destroy()
  {
    m_onDestroyed?.Invoke();
    m_destroyedEffect?.Create(transform.position, transform.rotation);
    ZNetScene.instance.Destroy(gameObject);
  }
}

public class Door : MonoBehaviour
{
  public EffectList m_openEffects = new EffectList();
  public EffectList m_closeEffects = new EffectList();
}

public class Fireplace : MonoBehaviour
{
  public const int StateOn = 1;
  public const int StateOff = 2;

  public ZNetView m_nview;
  public ItemDrop m_fuelItem;
  public EffectList m_fuelAddedEffects = new EffectList();
  public bool m_infiniteFuel;
  public bool m_canTurnOff;
  public float m_maxFuel = 10f;
  public float m_startFuel = 3f;
  public float m_secPerFuel = 3f;
  // The heat/burning reach around the fire.
  public float m_burningRadius = 1f;
  public EffectArea m_burningArea;

  public void Awake()
  {
    m_nview = GetComponent<ZNetView>();
    CreateBurningArea();
    if (m_nview == null || !m_nview.IsValid()) return;
    var zdo = m_nview.GetZDO();
    if (zdo.GetFloat(ZDOVars.s_fuel, -1f) < 0f) zdo.Set(ZDOVars.s_fuel, m_startFuel);
    m_nview.Register("RPC_ToggleOn", RPC_ToggleOn);
    UpdateFireplace();
  }

  // A copy of a fire that already has its area keeps the copied one (Instantiate points m_burningArea into the copy).
  private void CreateBurningArea()
  {
    if (m_burningArea != null) return;
    var go = new GameObject("_burningArea");
    go.transform.SetParent(transform);
    go.transform.localPosition = Vector3.zero;
    m_burningArea = go.AddComponent<EffectArea>();
    m_burningArea.m_type = EffectArea.Type.Burning | EffectArea.Type.Heat | EffectArea.Type.Fire;
    m_burningArea.m_radius = m_burningRadius;
    // The fire itself can be hit by overlap queries even while it is out.
    if (GetComponentInChildren<Collider>(true) == null) gameObject.AddComponent<SphereCollider>().radius = 0.5f;
  }

  public float GetFuel() => m_nview != null && m_nview.IsValid() ? m_nview.GetZDO().GetFloat(ZDOVars.s_fuel, 0f) : 0f;

  public void SetFuel(float fuel)
  {
    if (m_nview != null && m_nview.IsValid()) m_nview.GetZDO().Set(ZDOVars.s_fuel, Mathf.Clamp(fuel, 0f, m_maxFuel));
  }

  public bool IsLit() => m_nview != null && m_nview.IsValid() && m_nview.GetZDO().GetInt(ZDOVars.s_state, StateOn) == StateOn;

  public void Update()
  {
    UpdateFireplace();
  }

  // Uses fuel while burning and keeps the burning area on exactly while it burns.
  private void UpdateFireplace()
  {
    if (m_nview == null || !m_nview.IsValid()) return;
    bool lit = IsLit();
    float fuel = GetFuel();
    if (lit && !m_infiniteFuel && fuel > 0f && m_nview.IsOwner())
    {
      fuel = Mathf.Max(0f, fuel - Time.deltaTime / Mathf.Max(0.001f, m_secPerFuel));
      SetFuel(fuel);
    }
    bool burning = lit && (m_infiniteFuel || fuel > 0f);
    if (m_burningArea != null && m_burningArea.gameObject.activeSelf != burning) m_burningArea.gameObject.SetActive(burning);
  }

  // Flips lit/unlit.
  public void RPC_ToggleOn(long sender)
  {
    if (!m_nview.IsOwner()) return;
    var zdo = m_nview.GetZDO();
    zdo.Set(ZDOVars.s_state, zdo.GetInt(ZDOVars.s_state, StateOn) == StateOn ? StateOff : StateOn);
    UpdateFireplace();
  }
}

public class CookingStation : MonoBehaviour
{
  public EffectList m_addEffect = new EffectList();
  public EffectList m_doneEffect = new EffectList();
}

public class Pickable : MonoBehaviour
{
  public GameObject m_itemPrefab;
}

public class Sign : MonoBehaviour, TextReceiver
{
  public TextMeshProUGUI m_textWidget;
  public string m_defaultText = "Sign";
  public int m_characterLimit = 50;
  public ZNetView m_nview;

  public void Awake()
  {
    m_nview = GetComponent<ZNetView>();
  }

  public string GetText()
  {
    return m_nview != null && m_nview.IsValid() ? m_nview.GetZDO().GetString(ZDOVars.s_text, m_defaultText) : m_defaultText;
  }

  public void SetText(string text)
  {
    if (!PrivateArea.CheckAccess(transform.position)) return;
    if (m_nview == null || !m_nview.IsValid()) return;
    m_nview.ClaimOwnership();
    m_nview.GetZDO().Set(ZDOVars.s_text, text ?? "");
  }

  public bool Interact(Humanoid character, bool hold, bool alt)
  {
    if (hold) return false;
    if (!PrivateArea.CheckAccess(transform.position)) return false;
    TextInput.instance.RequestText(this, "$piece_sign_input", m_characterLimit);
    return true;
  }
}

public class TombStone : MonoBehaviour
{
}

public class Switch : MonoBehaviour
{
}

// Keeps a light's range at its base value (the game also fades it with camera distance).
public class LightLod : MonoBehaviour
{
  public Light m_light;
  public float m_baseRange;

  public void Awake()
  {
    m_light = GetComponent<Light>();
    if (m_light != null) m_baseRange = m_light.range;
  }

  public void Update()
  {
    if (m_light != null && m_baseRange > 0f) m_light.range = m_baseRange;
  }
}

// Keeps a light's intensity at its base value (the game also flickers it; nothing is rendered here).
public class LightFlicker : MonoBehaviour
{
  public Light m_light;
  public float m_baseIntensity = 1f;

  public void Awake()
  {
    m_light = GetComponent<Light>();
    if (m_light != null) m_baseIntensity = m_light.intensity;
  }

  public void Update()
  {
    if (m_light != null) m_light.intensity = m_baseIntensity;
  }
}

public class PrivateArea : MonoBehaviour
{
  public static readonly List<PrivateArea> m_allAreas = new List<PrivateArea>();

  public float m_radius = 10f;
  public Piece m_piece;
  // Player IDs allowed besides the creator.
  public List<long> m_permitted = new List<long>();

  public void Awake()
  {
    m_piece = GetComponent<Piece>();
  }

  public void OnEnable()
  {
    if (!m_allAreas.Contains(this)) m_allAreas.Add(this);
  }

  public void OnDisable()
  {
    m_allAreas.Remove(this);
  }

  public void AddPermitted(long playerID)
  {
    if (!m_permitted.Contains(playerID)) m_permitted.Add(playerID);
  }

  public bool IsPermitted(long playerID)
  {
    return (m_piece != null && m_piece.GetCreator() == playerID) || m_permitted.Contains(playerID);
  }

  public bool IsInside(Vector3 point, float radius) => Vector3.Distance(transform.position, point) < m_radius + radius;

  // False when a ward covering the point does not permit the local player (wards here are always on).
  public static bool CheckAccess(Vector3 point, float radius = 0f, bool flash = true, bool wardCheck = false)
  {
    long playerID = Player.m_localPlayer != null ? Player.m_localPlayer.GetPlayerID() : 0L;
    foreach (var area in m_allAreas)
    {
      if (area != null && area.IsInside(point, radius) && !area.IsPermitted(playerID)) return false;
    }
    return true;
  }
}

public class CraftingStation : MonoBehaviour
{
  public static readonly List<CraftingStation> m_allStations = new List<CraftingStation>();

  public string m_name = "";
  public float m_rangeBuild = 10f;

  public void OnEnable()
  {
    if (!m_allStations.Contains(this)) m_allStations.Add(this);
  }

  public void OnDisable()
  {
    m_allStations.Remove(this);
  }

  public static CraftingStation HaveBuildStationInRange(string name, Vector3 point)
  {
    foreach (var station in m_allStations)
    {
      if (station != null && station.m_name == name && Vector3.Distance(station.transform.position, point) < station.m_rangeBuild) return station;
    }
    return null;
  }
}

public class Recipe : ScriptableObject
{
  public ItemDrop m_item;
  public CraftingStation m_craftingStation;
  public Piece.Requirement[] m_resources = new Piece.Requirement[0];
}
