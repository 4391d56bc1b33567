namespace CobaltCore { }
namespace Cobalt.Core { }
