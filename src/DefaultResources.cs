/*
 * Picks a placeholder model path for an entity's object type, falling back to a generic default
 * when no category matches.
 */
using FenreVio;


public static class DefaultResources
{
    public static string defaultComResPath = "models/defaultmodel/default_com";
    public static string defaultCharacterResPath = "models/defaultmodel/default_char";
    public static string defaultObjResPath = "models/defaultmodel/default_obj";
    public static string defaultBuildResPath = "models/defaultmodel/default_build";
    public static string defaultPickResPath = "models/defaultmodel/default_pickup";
    
    public static string GetDefaultResPathByObjectType(ObjectType ot)
    {
        // Checks run in the order character, object, pickup, building, so the first matching
        // category wins; any other type keeps the generic path.
        string defaultResPath = defaultComResPath;
        if (Entity.isChar(ot))
        {
            defaultResPath = defaultCharacterResPath;
        }
        else if (Entity.isObj(ot))
        {
            defaultResPath = defaultObjResPath;
        }
        else if (Entity.isPickup(ot))
        {
            defaultResPath = defaultPickResPath;
        }
        else if (Entity.isBuild(ot))
        {
            defaultResPath = defaultBuildResPath;
        }

        return defaultResPath;        
    }
}
