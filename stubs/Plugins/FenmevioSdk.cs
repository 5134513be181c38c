// Stands in for the fenmevio SDK: UIGame42Player imports its namespaces com.fenmevio.sdk.lib, .render and .assets and
// calls nothing from them; a namespace of a library exists through the types in it, so each holds one empty type.
namespace com.fenmevio.sdk.lib
{
    internal static class Sdk
    {
    }
}

namespace com.fenmevio.sdk.lib.render
{
    internal static class Render
    {
    }
}

namespace com.fenmevio.sdk.lib.assets
{
    internal static class Assets
    {
    }
}
