{"moreGames": [
	["Sky Hopper", "com.example.skyhopper", "skyhopper", "https://example.com/skyhopper"],
	["Pixel Pilot", "com.example.pixelpilot", "pixelpilot", "https://example.com/pixelpilot"],
	["Orbit Dash", "com.example.orbitdash", "orbitdash", "https://example.com/orbitdash"],
	["Tiny Farm", "com.example.tinyfarm", "tinyfarm", "https://example.com/tinyfarm"]
]}
