namespace PDFSnSLib
{
    /// <summary>
    /// 旋转设置
    /// </summary>
    public class RotationInfo
    {
        /// <summary>
        /// 旋转角度
        /// </summary>
        private int rotationAngle;

        /// <summary>
        /// 旋转角度
        /// </summary>
        public int RotationAngle
        {
            get { return rotationAngle; }
            set { rotationAngle = value; }
        }
    }
}
