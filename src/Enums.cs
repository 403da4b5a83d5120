/*
 * Declares the shared enumerations: event identifiers grouped into numbered ranges by subsystem,
 * material item states, themes, UI layer indices, baking durations and equipment kinds.
 */
using UnityEngine;

/// <summary>
/// Explicit values keep each subsystem's events in its own block: player 10-13, oven 51-59,
/// material 70-74, equipment 80, gyro 90-91.
/// </summary>
public enum GameEvent{
    NONE = 0,
    PLAYER_MONEY_CHANGE = 10,
    PLAYER_LEVEL_CHANGE = 11,
    PLAYER_EXP_CHANGE = 12,
    PLAYER_EXP_PERCENT = 13,
    OVEN_START_BAKING = 51,
    OVEN_REFILL = 52,
    OVEN_SHOW_BAKING_DESSERTS = 53,
    OVEN_HIDE_BAKING_DESSERTS = 54,
    OVEN_REMOVE_DESSERT = 55,
    OVEN_LIGHT_ON = 56,
    OVEN_LIGHT_OFF = 57,
    OVEN_REFRESH_BAKING_TIME = 58,
    OVEN_CLEAR = 59,
    MATERIAL_BUY = 70,
    MATERIAL_SELECT = 71,
    MATERIAL_CANCEL = 72,
    MATERIAL_CHANGE = 73,
    MATERIAL_CLEAR = 74,
    EQUIPMENT_REFRESH_STATUS = 80,
    GYRO_ENABLE = 90,
    GYRO_DISABLE = 91,
}
public enum MaterialItemState {
    NONE,
    LOCKED,
    BUY,
    SELECT,
    USED
}
public enum Theme{
    COMMON,
    BRICK,
    COFFEE,
    OUTDOOR,
    CHRISTMAS
}
public enum UILayerIndexEnum{
    NORMAL = -1,
    MAIN_MENU=-4,
    CONFIRM_WINDOW=-7,
    UI_CAMERA=-10,
}

/// <summary>
/// Each value equals its duration in minutes, e.g. TIME_4H is 240 = 4 × 60.
/// </summary>
public enum BakingTimeEnum{
    TIME_15M = 15,
    TIME_30M = 30,
    TIME_1H = 60,
    TIME_4H = 240,
    TIME_8H = 480,  
}

public enum EquipmentType{
    STOVE,
    BAKING_TRAY,
    FAN,
    CABINET
}
