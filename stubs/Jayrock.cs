// Stand-in for the Jayrock JSON library, which no package registry here serves. ChildCommon.cs
// imports its two namespaces and calls nothing in them, so this file only declares those namespaces.
namespace Jayrock.Json
{
}

namespace Jayrock.Json.Conversion
{
}
