// Namespaces the files import that hold no type of their own.
namespace Com.Hp.Evraria.Briberix.Ins.Infrastructure.Util { }
namespace Com.Hp.Evraria.Briberix.Ins.Infrastructure.Localization { }
namespace Com.Hp.Evraria.Briberix.Ins.Infrastructure.Utilities.ExtractAndInstall { }
namespace Com.Hp.Evraria.Briberix.Ins.Infrastructure.Utilities.Network { }
namespace Com.Hp.Evraria.Briberix.Ins.Presentation.Model { }
