// Stand-ins for plug-ins that are not here: the mesh exploder (an empty behaviour), the play-games
// and analytics SDKs and the engine's social platforms API (empty namespaces), and the inspector's
// heading attribute.
using System;
using UnityEngine;

namespace Exploder
{
    public class ExploderObject : MonoBehaviour { }
}

namespace GooglePlayGames { }

namespace GameAnalyticsSDK { }

namespace UnityEngine.SocialPlatforms { }

[AttributeUsage(AttributeTargets.Field)]
public sealed class SeparatorAttribute : Attribute
{
    public SeparatorAttribute(string title) { }
}
