/*
 * Tests the scarecrow's forcefield, which gives players inside it a NoMonsters status effect and
 * can be switched on and off by using the scarecrow. Place sets the scarecrow at a shared spot and
 * puts the local player just beside it. The assertions read state back through the EffectArea, the
 * player's status effects, the network ZDO, the HUD message and the effect list. Each test ends
 * with Clean in a finally block, because every test places at the same spot and shares the same
 * player and config.
 */
using System.Linq;
using CoreWoodExtras.Example;
using UnityEngine;
using Xunit;

namespace CoreWoodExtras.Tests
{
  /// <summary>
  /// Classes in the same xUnit collection never run in parallel, so these tests can change the
  /// shared player, config and scene one after another.
  /// </summary>
  [Collection("Game")]
  public class ScarecrowTests
  {
    private static readonly Vector3 Spot = new Vector3(-60f, 0f, 0f);
    /// <summary>
    /// The stable hash of the status effect name, used to query the player's status effects and
    /// compared with the area's m_statusEffectHash.
    /// </summary>
    private static readonly int NoMonsters = "NoMonstersStatusEffect".GetStableHashCode();
    /// <summary>
    /// The ZDO key holding whether the forcefield is on; the tests read it with a default of true,
    /// so only a stored false counts as off.
    /// </summary>
    private static readonly int Active = "mm_scarecrow_active".GetStableHashCode();

    /// <summary>
    /// The fixture parameter lets xUnit hand over the shared GameFixture; nothing from it is needed
    /// here.
    /// </summary>
    public ScarecrowTests(GameFixture game)
    {
    }

    private static Scarecrow Place()
    {
      var go = GameFixture.Place("mm_scarecrow", Spot);
      // Half a unit along z keeps the player inside the forcefield and within use range; three
      // units along x is already too far, as the second test shows.
      Host.LocalPlayer.transform.position = Spot + new Vector3(0f, 0f, 0.5f);
      return go.GetComponentInChildren<Scarecrow>();
    }

    /// <summary>
    /// Passing true also searches inactive children, so a null result means no EffectArea exists
    /// under the forcefield, not just that it is hidden.
    /// </summary>
    private static EffectArea Area(Scarecrow scarecrow) => scarecrow.m_forcefield.GetComponentInChildren<EffectArea>(true);

    /// <summary>
    /// Asks the global EffectArea lookup whether any NoMonsters area covers the scarecrow's own
    /// position.
    /// </summary>
    private static bool Protected(Scarecrow scarecrow) =>
      EffectArea.IsPointInsideArea(scarecrow.transform.position, EffectArea.Type.NoMonsters) != null;

    private static bool HasNoMonsters() => Host.LocalPlayer.GetSEMan().HaveStatusEffect(NoMonsters);

    /// <summary>
    /// Destroying the root removes the whole placed prefab. The player's position, status effect
    /// and both config toggles are then reset, because the next test expects them in their default
    /// state.
    /// </summary>
    private static void Clean(Scarecrow scarecrow, params GameObject[] more)
    {
      Object.Destroy(scarecrow.transform.root.gameObject);
      foreach (var go in more) Object.Destroy(go);
      Host.LocalPlayer.transform.position = Vector3.zero;
      Host.LocalPlayer.GetSEMan().RemoveStatusEffect(NoMonsters, true);
      MainConfig.ShowForcefield.Value = true;
      MainConfig.EnableProtectionToggle.Value = true;
    }

    [Fact]
    public void ForcefieldProtectsPlayersInsideAndUseTogglesIt()
    {
      var scarecrow = Place();
      var zdo = scarecrow.GetComponentInParent<ZNetView>().GetZDO();
      try
      {
        // Half a second of frames lets the area apply its status effect to the player standing
        // inside it.
        EngineLoop.Run(0.5f);
        Assert.True(Protected(scarecrow));
        Assert.True(HasNoMonsters());
        // Thirty units away is outside the area, and 0.2 s is enough for the effect to drop.
        Host.LocalPlayer.transform.position = Spot + new Vector3(30f, 0f, 0f);
        EngineLoop.Run(0.2f);
        Assert.False(HasNoMonsters());
        Host.LocalPlayer.transform.position = Spot + new Vector3(0f, 0f, 0.5f);

        Assert.True(scarecrow.Interact(Host.LocalPlayer, false, false));
        Assert.Null(Area(scarecrow));
        Assert.False(scarecrow.m_forcefield.activeSelf);
        Assert.Equal("Forcefield Disabled!", MessageHud.s_lastMessage);
        Assert.Equal("fx_guardstone_deactivate", EffectList.s_created.Last());
        // The default of true would hide a missing key, so false here shows that the toggle wrote
        // the key.
        Assert.False(zdo.GetBool(Active, true));
        EngineLoop.Run(0.5f);
        Assert.False(HasNoMonsters());

        Assert.True(scarecrow.Interact(Host.LocalPlayer, false, false));
        var area = Area(scarecrow);
        Assert.Equal(EffectArea.Type.NoMonsters, area.m_type);
        Assert.Equal(NoMonsters, area.m_statusEffectHash);
        Assert.True(area.m_playerOnly);
        Assert.True(scarecrow.m_forcefield.activeSelf);
        Assert.Equal("Forcefield Enabled!", MessageHud.s_lastMessage);
        Assert.Equal("fx_guardstone_activate", EffectList.s_created.Last());
        EngineLoop.Run(0.5f);
        Assert.True(HasNoMonsters());

        // Another client's toggle reaches this one through the ZDO.
        zdo.Set(Active, false);
        // Running frames lets the scarecrow react to the changed ZDO value and remove its area.
        EngineLoop.Run(0.6f);
        Assert.False(Protected(scarecrow));
      }
      finally
      {
        Clean(scarecrow);
      }
    }

    [Fact]
    public void UseFromTooFarOrWithoutWardAccessChangesNothing()
    {
      var scarecrow = Place();
      var zdo = scarecrow.GetComponentInParent<ZNetView>().GetZDO();
      var ward = new GameObject("ward");
      ward.transform.position = Spot;
      var privateArea = ward.AddComponent<PrivateArea>();
      try
      {
        // Clearing the message first lets the next assertions prove that a refused use shows
        // nothing.
        MessageHud.s_lastMessage = "";
        Host.LocalPlayer.transform.position = Spot + new Vector3(3f, 0f, 0f);
        Assert.False(scarecrow.Interact(Host.LocalPlayer, false, false));
        Assert.Equal("", MessageHud.s_lastMessage);
        Assert.Contains("$piece_toofar", scarecrow.GetHoverText());

        Host.LocalPlayer.transform.position = Spot + new Vector3(0f, 0f, 0.5f);
        // Interact reports the use as handled even though it is refused with "No Access"; the ZDO
        // and the protection stay on.
        Assert.True(scarecrow.Interact(Host.LocalPlayer, false, false));
        Assert.Equal("No Access", MessageHud.s_lastMessage);
        Assert.True(zdo.GetBool(Active, true));
        Assert.True(Protected(scarecrow));

        // Once the ward permits the player, the same use turns the forcefield off.
        privateArea.AddPermitted(Host.LocalPlayer.GetPlayerID());
        Assert.True(scarecrow.Interact(Host.LocalPlayer, false, false));
        Assert.False(Protected(scarecrow));
      }
      finally
      {
        Clean(scarecrow, ward);
      }
    }

    [Fact]
    public void SettingsReapplyToPlacedScarecrows()
    {
      var scarecrow = Place();
      var renderer = scarecrow.m_forcefield.GetComponentInChildren<Renderer>(true);
      try
      {
        // Changing a config Value updates scarecrows that are already placed: hiding the
        // forcefield only disables its renderer, and the protection stays.
        MainConfig.ShowForcefield.Value = false;
        Assert.False(renderer.enabled);
        Assert.True(Protected(scarecrow));

        // Turning the toggle option off removes the protection, empties the hover text and refuses
        // use.
        MainConfig.EnableProtectionToggle.Value = false;
        Assert.False(Protected(scarecrow));
        Assert.Equal("", scarecrow.GetHoverText());
        Assert.False(scarecrow.Interact(Host.LocalPlayer, false, false));

        MainConfig.ShowForcefield.Value = true;
        MainConfig.EnableProtectionToggle.Value = true;
        Assert.True(renderer.enabled);
        Assert.True(Protected(scarecrow));
        Assert.NotEqual("", scarecrow.GetHoverText());
      }
      finally
      {
        Clean(scarecrow);
      }
    }

    [Fact]
    public void EffectAreaDropsDestroyedCharacters()
    {
      var scarecrow = Place();
      // A bare character with a ZNetView, placed at the spot and so inside the area.
      var other = new GameObject("villager");
      other.AddComponent<ZNetView>();
      var character = other.AddComponent<Character>();
      other.transform.position = Spot;
      try
      {
        var area = Area(scarecrow);
        // One step lets the area record the character as a collided character.
        EngineLoop.Step(0.05f);
        Assert.Contains(character, area.m_collidedWithCharacter);
        Object.Destroy(other);
        EngineLoop.Step(0.05f);
        // Compares by reference, so the check looks for that exact instance and does not depend on
        // Unity's equality for destroyed objects.
        Assert.DoesNotContain(area.m_collidedWithCharacter, c => ReferenceEquals(c, character));
        // The player stays in the list, so only the destroyed entry was dropped.
        Assert.Contains(Host.LocalPlayer, area.m_collidedWithCharacter);
      }
      finally
      {
        Clean(scarecrow);
      }
    }
  }
}
