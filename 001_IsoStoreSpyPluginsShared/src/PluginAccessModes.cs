namespace IsoStoreSpy.Plugins.Shared
{
    /// <summary>
    /// Defines how a plugin can access the isolated storage of a device.
    /// </summary>
    public enum PluginAccessModes
    {
        /// <summary>
        /// The isolated storage of the device and its apps is read-only.
        /// </summary>
        ReadOnly = 0,

        /// <summary>
        /// The isolated storage of the device and its apps can be written and changed.
        /// </summary>
        Write = 1,
    }
}
