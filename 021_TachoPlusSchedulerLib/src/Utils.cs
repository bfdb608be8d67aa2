/*
 * Helpers for the scheduler UI: combo box items with a colour swatch per category, a solid-colour
 * bitmap, and a short comma-separated text naming a reminder's drivers, vehicles and users up to a
 * cap.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Drawing;
using DradeVik.Windows.Forms.Controls;
using DradeVik.Resources;

using GaltaFen.DataContract;

namespace TachoPlus.SchedulerLib
{
    public static class Utils
    {
        /// <summary>
        /// A blank entry with a null Item comes first. Each category follows in list order, with a
        /// 16x16 swatch.
        /// </summary>
        public static ImageComboBoxItem[] GetCategoriesBoxItems( List<ScheduleCategory> categories)
        {
            List<ImageComboBoxItem> items = new List<ImageComboBoxItem>();

            var blankItem = new ImageComboBoxItem() { Image = null, Text = " ", Item = null };

            items.Add(blankItem);


            foreach (var type in categories)
            {
                Image img = null;

                // Categories without a stored colour get the system control colour, so every entry
                // still has a swatch.
                Color color = System.Drawing.SystemColors.Control;

                if (type.ColorAsRgb.HasValue)
                {
                    // The int is read as a packed ARGB value, with alpha in the top byte.
                    color = Color.FromArgb(type.ColorAsRgb.Value);
                }

                img = Utils.GetImageWithColor(color, 16, 16);
                items.Add(new ImageComboBoxItem() { Image = img, Text = type.Name,Item=type });
            }

            return items.ToArray();
        }

        /// <summary>
        /// The caller owns the returned Bitmap and has to dispose it. The Graphics is disposed
        /// before the bitmap is returned.
        /// </summary>
        public static Image GetImageWithColor(Color color, int width, int height)
        {
            Bitmap bmp = new Bitmap(width, height);

            using (Graphics graph = Graphics.FromImage(bmp))
            {
                Rectangle ImageSize = new Rectangle(0, 0, width, height);
                // The brush is disposed once the rectangle is filled.
                using (SolidBrush brush = new SolidBrush(color))
                {
                    graph.FillRectangle(brush, ImageSize);
                }
            }

            return bmp;
        }

        /// <summary>
        /// Lists up to maxEntities names: drivers first, then vehicles, then users. Four dots are
        /// appended when any were left out. For example, 2 drivers, 3 vehicles and maxEntities 4
        /// give both drivers, the first 2 vehicles and the dots, since the total of 5 is over 4.
        /// </summary>
        public static string GetScheduleItemEntitiesDescription( List<EntityFilter> drivers, List<EntityFilter> vehicles, List<EntityFilter> users, int maxEntities)
        {
            StringBuilder stringBuilder = new StringBuilder();

            int addedEntitiesCount = 0;

            // driverCount is reused below to hold the vehicle count and then the user count.
            var driverCount = drivers?.Count??0;
            var totalCount = driverCount;

            int rangeCount;

            if (drivers != null && driverCount > 0)
            {
                // rangeCount is the smaller of the list size and the cap. A negative maxEntities
                // makes GetRange throw.
                rangeCount = driverCount > maxEntities ?  maxEntities : driverCount;
                addedEntitiesCount += rangeCount;
                stringBuilder.Append(string.Join(", ", drivers.GetRange(0, rangeCount).Select(m => m.Value+m.AdditionalValue)));
            }

            driverCount = vehicles?.Count ?? 0;
            totalCount += driverCount;

            if (addedEntitiesCount < maxEntities && vehicles != null && driverCount > 0)
            {
                // Only the room left after the drivers is filled. With 3 added and a cap of 4, one
                // vehicle fits.
                rangeCount = driverCount > maxEntities - addedEntitiesCount ?  maxEntities - addedEntitiesCount : driverCount;

                if (rangeCount > 0)
                {
                    // A separator is written only when earlier names are already in the text.
                    if (addedEntitiesCount > 0)
                    {
                        stringBuilder.Append(", ");
                    }
                    
                    addedEntitiesCount += rangeCount;
                    stringBuilder.Append(string.Join(", ", vehicles.GetRange(0, rangeCount).Select(m => m.Value + m.AdditionalValue)));
                }
            }

            driverCount = users?.Count ?? 0;
            totalCount += driverCount;

            if (addedEntitiesCount < maxEntities && users != null && driverCount > 0)
            {
                rangeCount = driverCount > maxEntities - addedEntitiesCount ?  maxEntities - addedEntitiesCount : driverCount;
                if (rangeCount > 0)
                {
                    if (addedEntitiesCount > 0)
                    {
                        stringBuilder.Append(", ");
                    }

                    addedEntitiesCount += rangeCount;
                    // Users show only AdditionalValue, while drivers and vehicles join Value and
                    // AdditionalValue.
                    stringBuilder.Append(string.Join(", ", users.GetRange(0, rangeCount).Select(m => m.AdditionalValue)));
                }
            }

            // totalCount covers every entity in all three lists, so the dots appear whenever the
            // cap left any out.
            if (totalCount> addedEntitiesCount)
            {
                stringBuilder.Append("....");
            }

            return stringBuilder.ToString();
        }
    }
}
