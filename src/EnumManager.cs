/// <summary>
/// Enum that stores types of level elements (static, dynamic, explosive) 
/// </summary>
public enum ObstacleType { STATIC, DYNAMIC, EXPLOSIVE }

/// <summary>
/// Unity stores enum fields as numbers, so reordering these changes values saved in the inspector.
/// </summary>
public enum TransitionType { FROM_RIGHT_TO_LEFT, FROM_LEFT_TO_RIGHT, FROM_UP_TO_DOWN, FROM_DOWN_TO_UP }
