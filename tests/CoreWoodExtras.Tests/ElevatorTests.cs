/*
 * Drives placed elevator pieces and checks the ride state kept in each lift's ZDO, the platform's
 * height and the sound effects the ride creates. Each test builds its own lift at a different x,
 * so lifts never overlap. Each test advances the engine loop to let the platform move, then
 * destroys what it built. Config switches a test turns off are set back in a finally block,
 * because game, config and plug-in state are static and shared by the whole Game collection.
 */
using System.Collections.Generic;
using System.Linq;
using CoreWoodExtras.Example;
using UnityEngine;
using Xunit;

namespace CoreWoodExtras.Tests
{
  /// <summary>
  /// Joins the Game collection, so xUnit passes in the one shared GameFixture and does not run
  /// these tests at the same time as the collection's other tests.
  /// </summary>
  [Collection("Game")]
  public class ElevatorTests
  {
    /// <summary>
    /// Takes the fixture only so the game is started before the first test; the tests reach the
    /// game through static members.
    /// </summary>
    public ElevatorTests(GameFixture game)
    {
    }

    /// <summary>
    /// Builds the piece at (x, 0, 0) for the local player, then advances the engine by one 0.02 s
    /// step before the test looks at it.
    /// </summary>
    private static GameObject Place(string name, float x)
    {
      GameObject go = GameFixture.Place(name, new Vector3(x, 0f, 0f));
      EngineLoop.Step(0.02f);
      return go;
    }

    /// <summary>
    /// Transform.Find with a plain name searches direct children only and gives null when there is
    /// no such child.
    /// </summary>
    private static Transform Platform(GameObject go) => go.transform.Find("Platform");

    private static ZDO Zdo(GameObject go) => go.GetComponent<ZNetView>().GetZDO();

    /// <summary>
    /// Takes the first ElevatorSwitch on the piece or its active children.
    /// </summary>
    private static ElevatorSwitch Lever(GameObject go) => go.GetComponentInChildren<ElevatorSwitch>();

    [Fact]
    public void LeverRidesToNextStopAtTwoUnitsPerSecond()
    {
      GameObject go = Place("mm_corewood_elevator_01", 300f);
      Transform platform = Platform(go);
      ElevatorSwitch lever = Lever(go);
      // The platform starts at ground level, compared to 3 decimal places.
      Assert.Equal(0f, platform.position.y, 3);
      // Records how many effects exist already, so later checks see only the ones this ride adds.
      int sounds = EffectList.s_created.Count;

      // A hold (second argument true) is refused, and GetInt falls back to -1, so no target was
      // written.
      Assert.False(lever.Interact(Host.LocalPlayer, true, false));
      Assert.Equal(-1, Zdo(go).GetInt("elevatorTarget", -1));

      Assert.True(lever.Interact(Host.LocalPlayer, false, false));
      Assert.Equal(1, Zdo(go).GetInt("elevatorTarget"));
      // Unity names instances "<prefab>(Clone)", so the suffix is cut before comparing with the
      // prefab name.
      Assert.Equal(new[] { "sfx_elevator_cwe_01" }, EffectList.s_created.Skip(sounds).Select(n => n.Replace("(Clone)", "")));
      // The ride's start time, kept to prove that a later press does not restart the ride.
      long start = Zdo(go).GetLong("elevatorStart");
      EngineLoop.Run(0.5f);
      // After 0.5 s at two units per second the platform is near 1, so this compares to one
      // decimal place only.
      Assert.Equal(1f, platform.position.y, 1);
      Assert.Equal(300f, platform.position.x, 3);

      // Mid-ride: accepted as a press but ignored.
      Assert.True(lever.Interact(Host.LocalPlayer, false, false));
      Assert.Equal(start, Zdo(go).GetLong("elevatorStart"));
      // The ignored press created no second sound.
      Assert.Equal(sounds + 1, EffectList.s_created.Count);

      // Together with the earlier 0.5 s this makes 1.6 s, and a 3-unit hop at two units per second
      // takes 1.5 s, so the lift has arrived.
      EngineLoop.Run(1.1f);
      Assert.Equal(3f, platform.position.y, 3);
      // On arrival stop 1 becomes the position and the target goes back to -1.
      Assert.Equal(1, Zdo(go).GetInt("elevatorPosition"));
      Assert.Equal(-1, Zdo(go).GetInt("elevatorTarget"));

      var rests = new List<float>();
      // Three more presses, each followed by 1.6 s, which is enough for one 3-unit hop.
      for (int i = 0; i < 3; i++)
      {
        Assert.True(lever.Interact(Host.LocalPlayer, false, false));
        EngineLoop.Run(1.6f);
        rests.Add(platform.position.y);
      }
      // The rests run 6, 3, 0. The lift turns at its top stop and goes back down rather than
      // jumping to the bottom. Heights are rounded to 3 places to absorb float error.
      Assert.Equal(new[] { 6f, 3f, 0f }, rests.Select(y => (float)System.Math.Round(y, 3)));
      Object.Destroy(go);
    }

    [Fact]
    public void LocalPlayerSteppingOnStartsSilentRide()
    {
      GameObject go = Place("mm_corewood_elevator_02", 310f);
      // Gives the local player a child collider that the platform trigger can be sent.
      var feet = new GameObject("Feet");
      feet.transform.SetParent(Host.LocalPlayer.transform);
      Collider collider = feet.AddComponent<CapsuleCollider>();
      GameObject trigger = go.GetComponentInChildren<TriggerPlatform>().gameObject;
      int sounds = EffectList.s_created.Count;
      try
      {
        MainConfig.autoTriggers.Value = false;
        EngineLoop.Send(trigger, "OnTriggerEnter", collider);
        // With auto triggers off, entering the trigger starts nothing.
        Assert.Equal(-1, Zdo(go).GetInt("elevatorTarget", -1));

        MainConfig.autoTriggers.Value = true;
        EngineLoop.Send(trigger, "OnTriggerEnter", collider);
        Assert.Equal(1, Zdo(go).GetInt("elevatorTarget"));
        // A ride started by the trigger is flagged to play no sound; the effect count checked
        // after the ride stays unchanged.
        Assert.False(Zdo(go).GetBool("elevatorSound"));
        EngineLoop.Run(1.6f);
        Assert.Equal(3f, Platform(go).position.y, 3);
        Assert.Equal(sounds, EffectList.s_created.Count);
      }
      finally
      {
        // Turns the switch back on even when an assert fails, so later tests find it on.
        MainConfig.autoTriggers.Value = true;
        Object.Destroy(feet);
        Object.Destroy(go);
      }
    }

    [Fact]
    public void TriggerIgnoresOtherPlayersAndTakesOwnedBodies()
    {
      GameObject go = Place("mm_corewood_elevator_03", 320f);
      GameObject trigger = go.GetComponentInChildren<TriggerPlatform>().gameObject;
      // A second Player instance that is not the local player.
      GameObject other = Object.Instantiate(ZNetScene.instance.GetPrefab("Player"), new Vector3(320f, 0f, 0f), Quaternion.identity);
      var box = new GameObject("Box").AddComponent<BoxCollider>();

      // That player entering the trigger starts no ride.
      EngineLoop.Send(trigger, "OnTriggerEnter", other.AddComponent<CapsuleCollider>());
      Assert.Equal(-1, Zdo(go).GetInt("elevatorTarget", -1));

      // A body that is no player fires it only where this machine owns the lift.
      Zdo(go).SetOwner(12345L);
      EngineLoop.Send(trigger, "OnTriggerEnter", box);
      // While another peer id owns the ZDO, the box is ignored.
      Assert.Equal(-1, Zdo(go).GetInt("elevatorTarget", -1));
      // Once the local view owns the lift, the same box starts a ride to stop 1.
      go.GetComponent<ZNetView>().ClaimOwnership();
      EngineLoop.Send(trigger, "OnTriggerEnter", box);
      Assert.Equal(1, Zdo(go).GetInt("elevatorTarget"));

      Object.Destroy(other);
      Object.Destroy(box.gameObject);
      Object.Destroy(go);
    }

    [Fact]
    public void BodiesRideWithPlatformAndAreReleased()
    {
      GameObject go = Place("mm_corewood_elevator_04", 330f);
      Transform platform = Platform(go);
      // The piece's m_canBeRemoved is checked to follow whether anything rides the platform.
      Piece piece = go.GetComponent<Piece>();
      // Holder is each body's first parent, so a release can be seen sending the body back there.
      var holder = new GameObject("Holder").transform;

      (Transform body, Collider collider, Rigidbody rb) Body(string name)
      {
        var b = new GameObject(name);
        b.transform.SetParent(holder);
        b.transform.position = new Vector3(330f, 0.2f, 0f);
        var rb = b.AddComponent<Rigidbody>();
        // Interpolation is set here so the test can see the lift turn it off while the body rides
        // and restore it on release.
        rb.interpolation = RigidbodyInterpolation.Interpolate;
        return (b.transform, b.AddComponent<BoxCollider>(), rb);
      }

      var rider = Body("Rider");
      EngineLoop.Send(platform.gameObject, "OnCollisionEnter", new Collision(rider.collider));
      // A second collider on the same body gives it a second contact.
      EngineLoop.Send(platform.gameObject, "OnCollisionEnter", new Collision(rider.body.gameObject.AddComponent<SphereCollider>()));
      // Riding bodies are parented to the platform, so they move with it.
      Assert.Same(platform, rider.body.parent);
      Assert.Equal(RigidbodyInterpolation.None, rider.rb.interpolation);
      // A piece that carries a rider cannot be removed.
      Assert.False(piece.m_canBeRemoved);

      Assert.True(Lever(go).Interact(Host.LocalPlayer, false, false));
      EngineLoop.Run(1.6f);
      // The body started 0.2 above the platform and rose 3 with it: 0.2 + 3 = 3.2.
      Assert.Equal(3.2f, rider.body.position.y, 3);

      // Two contacts: only the last one off releases it, to its former parent.
      EngineLoop.Send(platform.gameObject, "OnCollisionExit", new Collision(rider.collider));
      // After one exit a contact remains, so the body is still held.
      Assert.Same(platform, rider.body.parent);
      EngineLoop.Send(platform.gameObject, "OnCollisionExit", new Collision(rider.collider));
      Assert.Same(holder, rider.body.parent);
      // Release keeps the world height reached on the ride rather than snapping the body back
      // down.
      Assert.Equal(3.2f, rider.body.position.y, 3);
      Assert.Equal(RigidbodyInterpolation.Interpolate, rider.rb.interpolation);
      Assert.True(piece.m_canBeRemoved);

      // Deactivated, destroyed: released by the next physics step.
      var hidden = Body("Hidden");
      var doomed = Body("Doomed");
      EngineLoop.Send(platform.gameObject, "OnCollisionEnter", new Collision(hidden.collider));
      EngineLoop.Send(platform.gameObject, "OnCollisionEnter", new Collision(doomed.collider));
      hidden.body.gameObject.SetActive(false);
      Object.Destroy(doomed.body.gameObject);
      // One 0.02 s step is enough to drop bodies that were deactivated or destroyed.
      EngineLoop.Step(0.02f);
      Assert.Same(holder, hidden.body.parent);
      // With both bodies gone nothing rides, so the piece can be removed again.
      Assert.True(piece.m_canBeRemoved);

      // The piece's ZDO reset lets go of everyone before the view drops its data.
      EngineLoop.Send(platform.gameObject, "OnCollisionEnter", new Collision(rider.collider));
      // The rider is back on, so the piece is locked again.
      Assert.False(piece.m_canBeRemoved);
      ZNetScene.instance.Destroy(go);
      // The destroy releases the rider at once, with no engine step in between.
      Assert.Same(holder, rider.body.parent);
      Object.Destroy(holder.gameObject);
    }

    [Fact]
    public void EnableElevatorsOffRefusesRidesAndHidesPieces()
    {
      GameObject go = Place("mm_corewood_elevator_01", 340f);
      var table = ZNetScene.instance.GetPrefab("_HammerPieceTable").GetComponent<PieceTable>();
      string[] names = { "mm_corewood_elevator_small", "mm_corewood_elevator_small_9m", "mm_corewood_elevator_large",
        "mm_corewood_elevator_large_9m", "mm_corewood_elevator_01", "mm_corewood_elevator_02", "mm_corewood_elevator_03", "mm_corewood_elevator_04" };
      // Refreshes availability for the local player with no cost, then counts the listed names.
      // Each piece is counted once in the flat list and once in its category list, so the eight
      // names give 16.
      int Offered()
      {
        table.UpdateAvailable(null, Host.LocalPlayer, false, true);
        return table.m_availablePieces.Count(p => names.Contains(p.gameObject.name))
          + table.m_availablePiecesByCategory.Sum(l => l.Count(p => names.Contains(p.gameObject.name)));
      }
      try
      {
        Assert.Equal(16, Offered());
        MainConfig.enableElevators.Value = false;
        // With elevators off, none of the eight is offered.
        Assert.Equal(0, Offered());
        Assert.DoesNotContain(table.m_enabledPieces, p => names.Contains(p.gameObject.name));
        // The lever still accepts the press, but no ride starts: no target is written and the
        // platform stays at 0 after 0.5 s.
        Assert.True(Lever(go).Interact(Host.LocalPlayer, false, false));
        EngineLoop.Run(0.5f);
        Assert.Equal(-1, Zdo(go).GetInt("elevatorTarget", -1));
        Assert.Equal(0f, Platform(go).position.y, 3);
      }
      finally
      {
        // Turns elevators back on even when an assert fails.
        MainConfig.enableElevators.Value = true;
      }
      // Turning it back on offers all 16 entries again.
      Assert.Equal(16, Offered());
      Object.Destroy(go);
    }
  }
}
