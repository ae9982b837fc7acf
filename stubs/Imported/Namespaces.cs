// Stand-in for outside packages that src only imports (JSON, Google Play Games, AppAdvisory ads and analytics): empty namespaces.
namespace Boomlagoon.JSON
{
}

namespace GooglePlayGames
{
}

namespace GooglePlayGames.BasicApi
{
}

namespace AppAdvisory.Ads
{
}

namespace AppAdvisory.Analytics
{
}
