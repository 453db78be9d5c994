// The host plays the Unity editor's and player's part, so it reaches the stand-in's internals
// (prefab marking, the live-object test).
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Host")]
