// Stand-in for DOTween (a tweening library): gameplan.cs only names its namespace.
namespace DG.Tweening
{
}
