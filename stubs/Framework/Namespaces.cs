namespace EldaDor.LegacyInput { }
namespace EldaDor.UI.Localization { }
namespace RRPlugin { }
