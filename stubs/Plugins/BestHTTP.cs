// Stands in for Best HTTP's JSON parser (BestHTTP.JSON): the Texas seat names the namespace and calls none of its members.
namespace BestHTTP.JSON
{
    public static class Json
    {
    }
}
