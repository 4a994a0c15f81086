// Stand-in for the game's network classes (ZDO, ZDOVars, ZPackage, ZRpc, ZNetPeer, ZNet, ZNetView, ZNetScene), written from this project's callers; not the real game.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using UnityEngine;

// A networked object's data: typed values by int hash (string keys are hashed).
public class ZDO
{
  public long m_owner;
  internal ZNetView m_view;
  internal readonly Dictionary<int, int> m_ints = new Dictionary<int, int>();
  internal readonly Dictionary<int, long> m_longs = new Dictionary<int, long>();
  internal readonly Dictionary<int, float> m_floats = new Dictionary<int, float>();
  internal readonly Dictionary<int, string> m_strings = new Dictionary<int, string>();

  public void SetOwner(long uid) => m_owner = uid;
  public bool IsOwner() => m_owner == ZNet.GetUID();

  public int GetInt(int hash, int defaultValue = 0) => m_ints.TryGetValue(hash, out var v) ? v : defaultValue;
  public int GetInt(string name, int defaultValue = 0) => GetInt(name.GetStableHashCode(), defaultValue);
  public long GetLong(int hash, long defaultValue = 0) => m_longs.TryGetValue(hash, out var v) ? v : defaultValue;
  public long GetLong(string name, long defaultValue = 0) => GetLong(name.GetStableHashCode(), defaultValue);
  public float GetFloat(int hash, float defaultValue = 0f) => m_floats.TryGetValue(hash, out var v) ? v : defaultValue;
  // Bools are kept as ints (1/0), as the game does.
  public bool GetBool(int hash, bool defaultValue = false) => m_ints.TryGetValue(hash, out var v) ? v != 0 : defaultValue;
  public bool GetBool(string name, bool defaultValue = false) => GetBool(name.GetStableHashCode(), defaultValue);
  public string GetString(int hash, string defaultValue = "") => m_strings.TryGetValue(hash, out var v) ? v : defaultValue;

  public void Set(int hash, int value) => m_ints[hash] = value;
  public void Set(int hash, long value) => m_longs[hash] = value;
  public void Set(int hash, float value) => m_floats[hash] = value;
  public void Set(int hash, bool value) => m_ints[hash] = value ? 1 : 0;
  public void Set(int hash, string value) => m_strings[hash] = value ?? "";
  public void Set(string name, bool value) => Set(name.GetStableHashCode(), value);
}

public static class ZDOVars
{
  public static int s_inUse = "inUse".GetStableHashCode();
  public static int s_creator = "creator".GetStableHashCode();
  public static int s_state = "state".GetStableHashCode();
  public static int s_fuel = "fuel".GetStableHashCode();
  public static int s_items = "items".GetStableHashCode();
  public static int s_stack = "stack".GetStableHashCode();
  public static int s_worldLevel = "worldLevel".GetStableHashCode();
  public static int s_text = "text".GetStableHashCode();
  public static int s_author = "author".GetStableHashCode();
  public static int s_authorDisplayName = "authorDisplayName".GetStableHashCode();
  public static int s_tamedTime = "TameLastFeeding".GetStableHashCode();
}

// A network package: values written in order and read back in the same order (binary, real round trip).
public class ZPackage
{
  private readonly MemoryStream m_stream = new MemoryStream();
  private BinaryWriter m_writer;
  private BinaryReader m_reader;

  public ZPackage()
  {
    m_writer = new BinaryWriter(m_stream);
    m_reader = new BinaryReader(m_stream);
  }

  public ZPackage(byte[] data) : this()
  {
    m_writer.Write(data);
    m_stream.Position = 0;
  }

  public void Write(string data) { m_writer.Write(data ?? ""); }
  public void Write(int data) { m_writer.Write(data); }
  public void Write(long data) { m_writer.Write(data); }

  public string ReadString() => m_reader.ReadString();
  public int ReadInt() => m_reader.ReadInt32();
  public long ReadLong() => m_reader.ReadInt64();

  public byte[] GetArray()
  {
    m_writer.Flush();
    return m_stream.ToArray();
  }
}

// A connection's RPC endpoint; here only the handle a peer is made with (the peer lives in the same process).
public class ZRpc
{
}

public class ZNetPeer
{
  public ZRpc m_rpc;
  public long m_uid;
  public bool m_ready;

  public ZNetPeer(ZRpc rpc)
  {
    m_rpc = rpc;
  }

  public bool IsReady() => m_ready;
}

public class ZNet : MonoBehaviour
{
  public static ZNet instance;
  private static long s_uid = 1001;
  private static long s_nextPeerUid = 5001;

  public List<ZNetPeer> m_peers = new List<ZNetPeer>();
  public bool m_isServer = true;

  // The local session id (owner of every object created here, sender of local RPCs).
  public static long GetUID() => s_uid;

  public void Awake()
  {
    instance = this;
  }

  [MethodImpl(MethodImplOptions.NoInlining)]
  public void OnDestroy()
  {
    if (instance == this) instance = null;
  }

  public DateTime GetTime() => new DateTime(2026, 1, 1) + TimeSpan.FromSeconds(Time.time);

  public bool IsServer() => m_isServer;

  public ZNetPeer GetPeer(ZRpc rpc)
  {
    foreach (var peer in m_peers)
    {
      if (peer.m_rpc == rpc) return peer;
    }
    return null;
  }

  // A peer introduces itself: the package holds its uid. The peer is added (once) and ready.
  [MethodImpl(MethodImplOptions.NoInlining)]
  public void RPC_PeerInfo(ZRpc rpc, ZPackage pkg)
  {
    var peer = GetPeer(rpc);
    if (peer == null)
    {
      peer = new ZNetPeer(rpc);
      m_peers.Add(peer);
    }
    peer.m_uid = pkg.ReadLong();
    peer.m_ready = true;
  }

  // Test/host helper: a client with a fresh uid connects (goes through RPC_PeerInfo like the game's
  // handshake). The name is not kept: nothing reads a peer's name.
  public ZNetPeer ConnectPeer()
  {
    var rpc = new ZRpc();
    var pkg = new ZPackage();
    pkg.Write(s_nextPeerUid++);
    RPC_PeerInfo(rpc, new ZPackage(pkg.GetArray()));
    return GetPeer(rpc);
  }

  public void Disconnect(ZNetPeer peer)
  {
    m_peers.Remove(peer);
  }
}

public class ZNetView : MonoBehaviour
{
  public static long Everybody = 0L;

  public ZDO m_zdo;
  private Dictionary<int, Delegate> m_functions = new Dictionary<int, Delegate>();

  // While set (placement ghosts), new views get no ZDO, so their objects stay inert.
  public static bool m_forceDisableInit;
  private bool m_ghost;
  private bool m_reset;

  public void Awake()
  {
    if (m_forceDisableInit)
    {
      m_ghost = true;
      return;
    }
    EnsureZDO();
  }

  // Creates this scene instance's ZDO (owned locally) if it has none yet; a sibling whose Awake runs
  // first gets it too. Assets (prefabs), ghosts and reset views get none.
  internal void EnsureZDO()
  {
    // A copy made by Instantiate does not share its original's ZDO.
    if (m_zdo != null && m_zdo.m_view != this) m_zdo = null;
    if (m_zdo != null || m_ghost || m_reset || m_forceDisableInit) return;
    if (gameObject == null || gameObject.m_isAsset || m_destroyed) return;
    m_zdo = new ZDO();
    m_zdo.m_view = this;
    m_zdo.SetOwner(ZNet.GetUID());
  }

  public bool IsValid() => GetZDO() != null;

  public ZDO GetZDO()
  {
    EnsureZDO();
    return m_zdo;
  }

  public bool IsOwner() => GetZDO() != null && m_zdo.IsOwner();

  public void ClaimOwnership()
  {
    if (GetZDO() != null) m_zdo.SetOwner(ZNet.GetUID());
  }

  [MethodImpl(MethodImplOptions.NoInlining)]
  public void ResetZDO()
  {
    m_reset = true;
    m_zdo = null;
  }

  public void Register(string name, Action<long> f) => m_functions[name.GetStableHashCode()] = f;
  public void Register<T>(string name, Action<long, T> f) => m_functions[name.GetStableHashCode()] = f;
  public void Register<T, U>(string name, Action<long, T, U> f) => m_functions[name.GetStableHashCode()] = f;

  // Every target (the owner, a uid or Everybody) is in this process: the registered handler runs at once.
  public void InvokeRPC(string method, params object[] parameters) => Deliver(method, parameters);

  public void InvokeRPC(long targetID, string method, params object[] parameters) => Deliver(method, parameters);

  private void Deliver(string method, object[] parameters)
  {
    if (!m_functions.TryGetValue(method.GetStableHashCode(), out var f)) return;
    var args = new object[(parameters?.Length ?? 0) + 1];
    args[0] = ZNet.GetUID();
    if (parameters != null) Array.Copy(parameters, 0, args, 1, parameters.Length);
    var types = f.GetType().GetGenericArguments();
    for (int i = 1; i < args.Length && i < types.Length; i++)
    {
      if (args[i] != null && !types[i].IsInstanceOfType(args[i]) && args[i] is IConvertible)
      {
        args[i] = Convert.ChangeType(args[i], types[i]);
      }
    }
    try
    {
      f.DynamicInvoke(args);
    }
    catch (System.Reflection.TargetInvocationException e) when (e.InnerException != null)
    {
      System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
    }
  }
}

public class ZNetScene : MonoBehaviour
{
  public static ZNetScene instance;

  public List<GameObject> m_prefabs = new List<GameObject>();
  public Dictionary<int, GameObject> m_namedPrefabs = new Dictionary<int, GameObject>();

  [MethodImpl(MethodImplOptions.NoInlining)]
  public void Awake()
  {
    instance = this;
    var known = new HashSet<GameObject>(m_prefabs);
    foreach (var prefab in GameContent.Prefabs)
    {
      if (known.Add(prefab)) m_prefabs.Add(prefab);
    }
    m_namedPrefabs.Clear();
    foreach (var prefab in m_prefabs)
    {
      if (prefab != null) m_namedPrefabs.TryAdd(prefab.name.GetStableHashCode(), prefab);
    }
  }

  public void OnDestroy()
  {
    if (instance == this) instance = null;
  }

  public GameObject GetPrefab(string name) => FindPrefab(name, m_namedPrefabs, m_prefabs);

  // A prefab by name (ZNetScene and ObjectDB alike): through the hash table, else by a scan of the
  // list, so prefabs added to the list after Awake are found too.
  internal static GameObject FindPrefab(string name, Dictionary<int, GameObject> byHash, List<GameObject> prefabs)
  {
    if (name == null) return null;
    if (byHash.TryGetValue(name.GetStableHashCode(), out var found) && found != null) return found;
    foreach (var prefab in prefabs)
    {
      if (prefab != null && prefab.name == name) return prefab;
    }
    return null;
  }

  public void Destroy(GameObject go)
  {
    if (go == null) return;
    var nview = go.GetComponent<ZNetView>();
    if (nview != null) nview.ResetZDO();
    UnityEngine.Object.Destroy(go);
  }
}
