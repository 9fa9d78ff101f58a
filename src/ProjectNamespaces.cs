// Project namespaces that some files import. Every type the game uses is in the global
// namespace, so these stay empty.
namespace EnumData
{
}

namespace NPC_Name
{
}

namespace DataKeyName
{
}

namespace AnimalButtonMessage
{
}
