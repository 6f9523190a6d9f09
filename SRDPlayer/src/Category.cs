using System;

/// <summary>
/// Model categories as bit flags, saved as a number. Bit n is option n of CategoryDropdown and
/// CategoryHelper.CategoryIndexMap; a filter mask ORs them together.
/// </summary>
[Flags]
public enum Category
{
    None = 0,
    HUMAN_AND_CHARACTERS = 1 << 0,
    ROBOT = 1 << 1,
    ANIMAL = 1 << 2,
    ELECTRONICS_GADGETS = 1 << 3,
    TECHNOLOGY_SCIENCE = 1 << 4,
    VEHICLES = 1 << 5,
    MILITARY = 1 << 6,
    ARCHITECTURE_HOME = 1 << 7,
    PLANET_SPACE = 1 << 8,
    PLACE_NATURE = 1 << 9,
    ART_MUSIC = 1 << 10,
    FOOD_DRINK = 1 << 11,
    SCANNED = 1 << 12,
    ALL = HUMAN_AND_CHARACTERS | ROBOT | ANIMAL | ELECTRONICS_GADGETS | TECHNOLOGY_SCIENCE | VEHICLES | MILITARY
        | ARCHITECTURE_HOME | PLANET_SPACE | PLACE_NATURE | ART_MUSIC | FOOD_DRINK | SCANNED
}
