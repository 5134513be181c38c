// Stands in for LINQ to GameObject (Unity.Linq): the Texas table names the namespace and calls none of its members.
namespace Unity.Linq
{
    public static class GameObjectExtensions
    {
    }
}
