// Namespaces the game imports but declares nothing in yet; a namespace needs a type to exist.

namespace Assets.Editor.Scripts.MonoBehaviours.Props.Bullets.BulletOld
{
    internal static class NamespaceAnchor { }
}

namespace Assets.Props.Bullets
{
    internal static class NamespaceAnchor { }
}

namespace Assets.Scripts.MonoBehaviours.Props.Enemies.Boss
{
    internal static class NamespaceAnchor { }
}

namespace Assets.Scripts.MonoBehaviours.Props.Enemies.SpecAbilities
{
    internal static class NamespaceAnchor { }
}

namespace Assets.Scripts.MonoBehaviours.Props.GameSystem
{
    internal static class NamespaceAnchor { }
}
