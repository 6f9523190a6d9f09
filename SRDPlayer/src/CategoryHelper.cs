/*
 * Maps each Category value to a display label and a fixed position index, and turns a label back
 * into a Category. CategoryNameMap and CategoryIndexMap both have entries for the same thirteen
 * values. Neither map has an entry for Category.ALL, so a lookup in either map with ALL throws
 * KeyNotFoundException. GetCategoryFromStr is the reverse of CategoryNameMap, and it also accepts
 * "ALL".
 */
using System.Collections.Generic;

// extension to easily get the Type as string
public static class CategoryHelper
{
    // dictionary containing the Enum string types
    public static Dictionary<Category, string> CategoryNameMap = new Dictionary<Category, string>{
        { Category.HUMAN_AND_CHARACTERS, "Human & Characters" },
        { Category.ROBOT, "Robot" },
        { Category.ANIMAL, "Animal" },
        { Category.ELECTRONICS_GADGETS, "Electronics & Gadgets" },
        { Category.TECHNOLOGY_SCIENCE, "Technology & Science" },
        { Category.VEHICLES, "Vehicles" },
        { Category.MILITARY, "Military" },
        { Category.ARCHITECTURE_HOME, "Architecture & Home" },
        { Category.PLANET_SPACE, "Planet & Space" },
        { Category.PLACE_NATURE, "Place & Nature" },
        { Category.ART_MUSIC, "Art & Music" },
        { Category.FOOD_DRINK, "Food & Drink" },
        { Category.SCANNED, "Scanned"}
    };

    // extension to easily get the string

    public static string ToString(this Category category)
    {
        // A call written as category.ToString() binds to the enum's own instance ToString, because
        // C# prefers instance methods over extension methods. This lookup only runs when called as
        // CategoryHelper.ToString(category).
        return CategoryNameMap[category];
    }

    // index of each category
    public static Dictionary<Category, int> CategoryIndexMap = new Dictionary<Category, int> {
        { Category.HUMAN_AND_CHARACTERS, 0 },
        { Category.ROBOT, 1 },
        { Category.ANIMAL, 2 },
        { Category.ELECTRONICS_GADGETS, 3 },
        { Category.TECHNOLOGY_SCIENCE, 4 },
        { Category.VEHICLES, 5 },
        { Category.MILITARY, 6 },
        { Category.ARCHITECTURE_HOME, 7 },
        { Category.PLANET_SPACE, 8 },
        { Category.PLACE_NATURE, 9 },
        { Category.ART_MUSIC, 10 },
        { Category.FOOD_DRINK, 11 },
        { Category.SCANNED, 12 }
    };

    /// <summary>
    /// Compares exactly and with case, against the same labels CategoryNameMap holds. Any other
    /// text falls through to HUMAN_AND_CHARACTERS, including null: "Animal" gives ANIMAL, but
    /// "animal" gives HUMAN_AND_CHARACTERS.
    /// </summary>
    internal static Category GetCategoryFromStr(string categoryStr)
    {
        // "ALL" is matched here even though it has no label in CategoryNameMap.
        if (categoryStr == "ALL") return Category.ALL;
        if (categoryStr == "Animal") return Category.ANIMAL;
        if (categoryStr == "Architecture & Home") return Category.ARCHITECTURE_HOME;
        if (categoryStr == "Art & Music") return Category.ART_MUSIC;
        if (categoryStr == "Electronics & Gadgets") return Category.ELECTRONICS_GADGETS;
        if (categoryStr == "Food & Drink") return Category.FOOD_DRINK;
        if (categoryStr == "Human & Characters") return Category.HUMAN_AND_CHARACTERS;
        if (categoryStr == "Place & Nature") return Category.PLACE_NATURE;
        if (categoryStr == "Planet & Space") return Category.PLANET_SPACE;
        if (categoryStr == "Robot") return Category.ROBOT;
        if (categoryStr == "Scanned") return Category.SCANNED;
        if (categoryStr == "Technology & Science") return Category.TECHNOLOGY_SCIENCE;
        if (categoryStr == "Vehicles") return Category.VEHICLES;
        if (categoryStr == "Military") return Category.MILITARY;

        // just give HUMAN_AND_CHARACTERS as a default one
        return Category.HUMAN_AND_CHARACTERS;
    }
}
