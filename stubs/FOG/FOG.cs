// Stand-in for the FOG SDK types the game's callback declarations (src/ApiTypes.cs) name: bare
// declarations, nothing calls into them here.
public class JSONObject { }
public class FOGScore { }
public class FOGUser { }
