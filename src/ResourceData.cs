using System;
using UnityEngine;

public class ResourceData
{

    /// <summary>
    /// 模型文件名
    /// </summary>
    public String name;

    /// <summary>
    /// 模型文件在xml表中key值
    /// </summary>
    public String key;

    /// <summary>
    /// 模型资源类型
    /// </summary>
    public ResourceModule type;

    /// <summary>
    /// 模型文件相对路径
    /// </summary>
    public String URL;

    /// <summary>
    /// 模型版本号
    /// </summary>
    public int version;
    /// <summary>
    /// 资源下载优先权
    /// [ 1.优先下载(附近3幢楼的摆件), 2.比较优先(附近的摆件), 3.一般(其他摆件)]
    /// </summary>
    public int priority;

    /// <summary>
    /// 根据材料下载等级排序
    /// </summary>
    /// <param name="comX"></param>
    /// <param name="comY"></param>
    /// <returns></returns>
    public static int Compare(ResourceData comX, ResourceData comY)
    {
        // Sorts the lower priority value first: priorities 1 and 3 give -1, so 1 comes before 3.
        // The comment's scale of 1 for most urgent therefore comes first.
        if (comX.priority < comY.priority)
        {
            return -1;
        }
        // Equal priorities return 0, and List.Sort is unstable, so ties may come out in any order.
        if (comX.priority == comY.priority)
        {
            return 0;
        }
        return 1;
    }

    /// <summary>
    /// Builds the cache or load key. Unlisted types fall back to the enum name plus a slash, for
    /// example Prefab2/abc.
    /// </summary>
    public static String GetResourceKey(String id, ResourceType type)
    {

        String key = String.Empty;
        switch (type)
        {
            case ResourceType.icon:
                key = "icon/" + id;
                break;
            case ResourceType.Prefab:
                key = "Prefab/" + id;
                break;
            // Paint keys use the bare id, so a paint id must not clash with another type's full
            // key.
            case ResourceType.paint:
                key = id;
                break;
            case ResourceType.paintTexture:
                key = id;
                break;
            case ResourceType.Textures:
                key = "battle/Textures/" + id;
                break;
            case ResourceType.skillIcon:
                key = "battle/Textures/skill/" + id;
                break;
            case ResourceType.skillName:
                key = "battle/Textures/skillName/" + id;
                break;
            case ResourceType.damageState:
                key = "battle/Textures/damageState/" + id;
                break;
            case ResourceType.damageNumber:
                key = "battle/Textures/damageNumber/" + id;
                break;
            case ResourceType.buffIcon:
                key = "battle/Textures/buff/" + id;
                break;
            case ResourceType.particle:
                key = "battle/Particle/" + id;
                break;
			// Each level id maps to its own key under level/.
			case ResourceType.level:
				key = "level/" + id;
				break;
            default:
                return type.ToString() + "/" + id;

        }

        return key;
    }

    public String GetNativePath()
    {
        // The version suffix gives each version its own file, for example a URL of a/b with
        // version 3 becomes a/b_3 under rwPath.
        return Native.i.rwPath + URL + "_" + version;
    }
}
