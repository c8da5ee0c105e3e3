// Stand-ins for DOTween (DG.Tweening) and the Facebook SDK (Facebook.Unity): the game only names
// them in using lines, so each is an empty namespace; no member of them is called.
namespace DG.Tweening
{
    internal class namespace_only { }
}

namespace Facebook.Unity
{
    internal class namespace_only { }
}
