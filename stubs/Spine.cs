// Stand-in for the Spine animation runtime for Unity: DirectionalTileRenderer imports its namespace
// and uses nothing from it.

namespace Spine.Unity
{
}
