// Lets the player stand-in read the engine stand-in's scene for `show`.
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Player")]
