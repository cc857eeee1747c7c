// Written from its callers (no copy in the tree): the Features namespace the core files import.
namespace CyberLock.Features
{
}
