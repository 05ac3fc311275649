/// <summary>The kinds of downloadable resources; each gives its own key prefix (ResourceData.GetResourceKey).</summary>
public enum ResourceType { Prefab, Textures, icon, paint, paintTexture, skillIcon, skillName, damageState, damageNumber, buffIcon, particle, level }
