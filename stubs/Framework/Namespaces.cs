// Declares namespaces the project imports, so each exists even while no type in it is left.
namespace EldaDor.LegacyInput { }
namespace EldaDor.UI.Localization { }
namespace RRPlugin { }
