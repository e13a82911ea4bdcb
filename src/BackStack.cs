using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Open menu screens, the newest on top, so that Back can close them one at a time.
/// </summary>
public static class BackStack
{
    public static Stack<GameObject> stack = new Stack<GameObject>();
}
