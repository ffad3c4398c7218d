// Stand-in for VacuumShaders' TerrainToMesh: only its namespace, which GameManager names.
namespace VacuumShaders.TerrainToMesh
{
}
