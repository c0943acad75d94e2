// Stand-in for the PlayFab SDK, which no registry serves here: it declares the two
// namespaces that src/ names in its usings, and nothing more, since no file calls into them.
namespace PlayFab { internal static class NamespaceStandIn { } }
namespace PlayFab.ClientModels { internal static class NamespaceStandIn { } }
