namespace ALVATRO.ToolPattern.Security.Entities
{
    /// <summary>
    /// A permission asked on a secured element (ETS): the element name, the permission id and the
    /// value asked.
    /// </summary>
    public class EtsPermissionEntity
    {
        public string EtsName { get; private set; }

        public int PermissionId { get; private set; }

        public int PermissionValue { get; private set; }

        public EtsPermissionEntity(string etsName, int permissionId, int permissionValue)
        {
            this.EtsName = etsName;
            this.PermissionId = permissionId;
            this.PermissionValue = permissionValue;
        }
    }
}
