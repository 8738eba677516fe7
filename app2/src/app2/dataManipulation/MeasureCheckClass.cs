/*
 * Pairs a class id with an older measure date. The one-argument constructor leaves the date at
 * DateTime's default.
 */
using System;

namespace app2.dataManipulation
{
    class MeasureCheckClass
    {
        private String idClass;
        private DateTime dateMeasureOld;

        public MeasureCheckClass(String idClass)
        {
            this.idClass = idClass;
        }
        public MeasureCheckClass(String idClass, DateTime dt)
        {
            this.dateMeasureOld = dt;
            this.idClass = idClass;
        }
    }
}
