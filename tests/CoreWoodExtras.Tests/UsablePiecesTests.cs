/*
 * Tests the plug-in's usable pieces with the local player standing on a freshly placed piece: the
 * shower, well, fish pond, inflatable pool and glass roof. Cooldowns are found by running engine
 * time just short of, then just past, the point where a use is accepted again. Sound effects are
 * checked by counting created effect instances before and after a call. The glass roof test hooks
 * the depth camera with its own Harmony patch, so the rain blocker can be seen while it renders.
 */
using System;
using System.Linq;
using CoreWoodExtras.Example;
using HarmonyLib;
using UnityEngine;
using Xunit;

namespace CoreWoodExtras.Tests
{
  [Collection("Game")]
  public class UsablePiecesTests
  {
    /// <summary>
    /// The one spot every piece is placed at; WithPiece also moves the player there.
    /// </summary>
    private static readonly Vector3 Spot = new Vector3(-60f, 0f, 60f);

    public UsablePiecesTests(GameFixture game)
    {
    }

    // Places the piece at Spot with the local player standing there; after the test both go back.
    private static void WithPiece(string name, Action<GameObject, Player> test)
    {
      var player = Host.LocalPlayer;
      Vector3 home = player.transform.position;
      var piece = GameFixture.Place(name, Spot);
      player.transform.position = Spot;
      try
      {
        EngineLoop.Step(0.02f);
        test(piece, player);
      }
      finally
      {
        // Detaches the player before moving them home, since several tests leave the player
        // attached to the piece.
        player.AttachStop();
        player.transform.position = home;
        UnityEngine.Object.Destroy(piece);
      }
    }

    private static int Created(string prefab)
    {
      // Counts created effects with this prefab name while holding a lock on the list; tests
      // compare the count before and after one call.
      lock (EffectList.s_created) return EffectList.s_created.Count(n => n == prefab);
    }

    [Fact]
    public void ShowerAttachesThePlayerAndRestartsWaterAndSound()
    {
      WithPiece("mm_corewood_shower", (shower, player) =>
      {
        var water = shower.transform.Find("water").gameObject;
        int sounds = Created("sfx_shower_cwe");
        shower.GetComponent<Shower>().Interact(player, false, false);
        Assert.True(player.IsAttached());
        Assert.Equal(shower.transform.Find("attach"), player.m_attachPoint);
        Assert.True(water.activeSelf);
        Assert.Equal(sounds + 1, Created("sfx_shower_cwe"));
      });
    }

    [Fact]
    public void ShowerRefusesDuringItsCooldownWhenSomeoneStandsInItOrWhenEncumbered()
    {
      WithPiece("mm_corewood_shower", (shower, player) =>
      {
        var use = shower.GetComponent<Shower>();
        Assert.NotEqual("", use.GetHoverText());
        // A negative carry limit makes the player encumbered, so this use is refused; the limit is
        // set back to 300 at once.
        player.m_maxCarryWeight = -1f;
        use.Interact(player, false, false);
        player.m_maxCarryWeight = 300f;
        Assert.False(player.IsAttached());

        // The player steps 1 m aside and another player stands on the spot, so the use is blocked
        // with the game's $msg_blocked message.
        player.transform.position = Spot + new Vector3(1f, 0f, 0f);
        var other = UnityEngine.Object.Instantiate(ZNetScene.instance.GetPrefab("Player"), Spot, Quaternion.identity);
        try
        {
          use.Interact(player, false, false);
          Assert.Equal(Localization.instance.Localize("$msg_blocked"), MessageHud.s_lastMessage);
          Assert.False(player.IsAttached());
        }
        finally
        {
          UnityEngine.Object.Destroy(other);
        }

        // This use succeeds and starts the cooldown. After 30 s a use is still refused and the
        // hover text is empty; after 33 s it is accepted, so the cooldown ends between those two
        // times.
        use.Interact(player, false, false);
        player.AttachStop();
        EngineLoop.Run(30f, 1f);
        use.Interact(player, false, false);
        Assert.False(player.IsAttached());
        Assert.Equal("", use.GetHoverText());
        EngineLoop.Run(3f, 1f);
        use.Interact(player, false, false);
        Assert.True(player.IsAttached());
      });
    }

    [Fact]
    public void WellDrawsTheBucketOncePerCooldown()
    {
      WithPiece("mm_corewood_well", (well, player) =>
      {
        var bucket = well.transform.Find("bucket_anim").gameObject;
        var idle = well.transform.Find("bucket_idle").gameObject;
        int sounds = Created("sfx_water_bucket");
        var use = well.GetComponent<WaterWell>();
        use.Interact(player, false, false);
        Assert.True(bucket.activeSelf);
        Assert.False(idle.activeSelf);
        Assert.Equal(sounds + 1, Created("sfx_water_bucket"));

        // 6 s is too early for a second draw and 7 s is not, so the sound count goes from one to
        // two only after the second wait.
        EngineLoop.Run(6f, 1f);
        use.Interact(player, false, false);
        Assert.Equal(sounds + 1, Created("sfx_water_bucket"));
        EngineLoop.Run(1f, 1f);
        use.Interact(player, false, false);
        Assert.Equal(sounds + 2, Created("sfx_water_bucket"));
      });
    }

    [Fact]
    public void FishPondTogglesTheFishOnItsZdoAndNamesTheAction()
    {
      WithPiece("mm_corewood_pond", (pond, player) =>
      {
        var fish = pond.transform.Find("fish").gameObject;
        var use = pond.GetComponent<FishPond>();
        var zdo = pond.GetComponent<ZNetView>().GetZDO();
        Assert.EndsWith("Enable Fish", use.GetHoverText());
        use.Interact(player, false, false);
        Assert.True(fish.activeSelf);
        // The state lives on the ZDO as a bool under the stable hash of "IsFishEnabled", so other
        // clients can read it.
        Assert.True(zdo.GetBool("IsFishEnabled".GetStableHashCode()));
        Assert.EndsWith("Disable Fish", use.GetHoverText());
        use.Interact(player, false, false);
        Assert.False(fish.activeSelf);
        Assert.False(zdo.GetBool("IsFishEnabled".GetStableHashCode()));

        // Another client switched the fish on: this pond follows its ZDO.
        zdo.Set("IsFishEnabled".GetStableHashCode(), true);
        // 0.6 s of engine time is enough for the pond to pick up the changed ZDO.
        EngineLoop.Run(0.6f);
        Assert.True(fish.activeSelf);
      });
    }

    [Fact]
    public void InflatableDriesTheWetPlayerAndLaysThemDown()
    {
      WithPiece("mm_corewood_pool", (pool, player) =>
      {
        int wet = "Wet".GetStableHashCode();
        var use = pool.GetComponentInChildren<Inflatable>();
        // Makes the player wet first, so the use can be seen to remove the Wet effect.
        player.GetSEMan().AddStatusEffect(wet);
        Assert.True(player.GetSEMan().HaveStatusEffect(wet));
        use.Interact(player, false, false);
        Assert.False(player.GetSEMan().HaveStatusEffect(wet));
        Assert.Equal(pool.transform.Find("float/attach"), player.m_attachPoint);
        Assert.Equal("attach_bed", player.m_attachAnimation);

        player.AttachStop();
        // After the player gets off, a use 1.5 s later is refused and one at 2.1 s is accepted.
        EngineLoop.Run(1.5f);
        use.Interact(player, false, false);
        Assert.False(player.IsAttached());
        EngineLoop.Run(0.6f);
        use.Interact(player, false, false);
        Assert.True(player.IsAttached());
      });
    }

    /// <summary>
    /// Static state shared with DuringRender, which Harmony calls as a static postfix.
    /// </summary>
    private static bool s_throw;
    private static bool s_seenDuringRender;
    private static Renderer s_blocker;

    /// <summary>
    /// Postfix on RenderDepth: it records whether the blocker is enabled while the render call runs
    /// and, when s_throw is set, makes the call fail.
    /// </summary>
    private static void DuringRender()
    {
      s_seenDuringRender = s_blocker.enabled;
      if (s_throw) throw new InvalidOperationException("render failed");
    }

    [Fact]
    public void GlassRoofBlockerIsShownOnlyWhileTheDepthCameraRenders()
    {
      // A separate Harmony id, so UnpatchAll in the finally block removes only this test's
      // postfix.
      var harmony = new Harmony("tests.rainblocker");
      harmony.Patch(AccessTools.Method(typeof(DepthCamera), nameof(DepthCamera.RenderDepth)),
        postfix: new HarmonyMethod(typeof(UsablePiecesTests), nameof(DuringRender)));
      var camera = new GameObject("depth").AddComponent<DepthCamera>();
      try
      {
        WithPiece("mm_corewood_roof_greenhouse_glass", (roof, player) =>
        {
          s_blocker = roof.transform.Find("rain_blocker").GetComponent<Renderer>();
          Assert.False(s_blocker.enabled);
          int renders = DepthCamera.s_renderCount;
          EngineLoop.Run(1.1f);
          // About a second of engine time gives at least one depth render, and the blocker was
          // enabled during it but is disabled afterwards.
          Assert.True(DepthCamera.s_renderCount > renders);
          Assert.True(s_seenDuringRender);
          Assert.False(s_blocker.enabled);

          s_throw = true;
          s_seenDuringRender = false;
          // Even when the render throws, the blocker is disabled again afterwards.
          Assert.Throws<InvalidOperationException>(() => camera.RenderDepth());
          Assert.True(s_seenDuringRender);
          Assert.False(s_blocker.enabled);
        });
      }
      finally
      {
        s_throw = false;
        UnityEngine.Object.Destroy(camera.gameObject);
        harmony.UnpatchAll(harmony.Id);
      }
    }
  }
}
