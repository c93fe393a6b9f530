// Stand-in for the maker's framework: namespaces that the project's files import but whose
// members it does not call. Each holds one empty marker type so that the import resolves.
namespace Welririx.Core.Data.ComponentClient { public class Marker { } }
namespace Welririx.Data { public class Marker { } }
namespace Welririx.Core.Exceptions { public class Marker { } }
namespace Welririx._HBase.BusObj { public class Marker { } }
namespace Welririx.Core.Logger { public class Marker { } }
namespace Welririx.Core.Resources { public class Resources { } }
namespace Welririx.Core.ServerControls { public class Marker { } }
namespace Welririx.Core.ServerControls.Events { public class Marker { } }
namespace Welririx.Core.Search { public class Marker { } }
namespace Welririx.UI.Web.Controls.Events { public class Marker { } }
