// Stand-in for Unity engine members the UI kit and GameUtils call: Mesh.CombineMeshes with its
// useMatrices flag.
namespace UnityEngine
{
    public sealed partial class Mesh
    {
        /// <summary>Combines the meshes; with useMatrices false each mesh's vertices are taken as they are.</summary>
        public void CombineMeshes(CombineInstance[] combine, bool mergeSubMeshes, bool useMatrices)
        {
            if (useMatrices) { CombineMeshes(combine, mergeSubMeshes); return; }
            CombineInstance[] plain = new CombineInstance[combine.Length];
            for (int n = 0; n < combine.Length; n++)
            {
                plain[n] = combine[n];
                plain[n].transform = Matrix4x4.identity;
            }
            CombineMeshes(plain, mergeSubMeshes);
        }
    }
}
