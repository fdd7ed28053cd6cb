// Namespaces that the scripts import; nothing in them is called yet.
namespace CoreSystem.Expander
{
}

namespace CoreSystem.AssetLoader
{
}

namespace _CoreSystem
{
}
