// Namespaces that files import but from which nothing is used yet; declaring them here lets those
// using directives resolve.

namespace TalreBex.Enums.Alarms
{
}

namespace TalreBex.Modules.Events
{
}

namespace TalreBex.Infrastructure.Infrastructure
{
}
