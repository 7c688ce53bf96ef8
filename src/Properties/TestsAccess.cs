// Build setting, not game code: the tests (tests/Game.Tests) reach the game's internal classes
// (QualityManager, QualityLevel, AssetLoader, HttpDownloader, ...).
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Game.Tests")]
