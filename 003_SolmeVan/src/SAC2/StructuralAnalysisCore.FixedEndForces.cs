/*
 * Builds, for every element of the model, the 12-entry fixed-end force vector caused by its member
 * loads, plus a per-element MemberLoads summary of those loads. For each element the code follows
 * the pointer tables in AnalysisStaticLoads, where -1 means none. It walks the element's local,
 * global, projected and other (self-weight, temperature, strain) groups in that order. Global and
 * projected loads are first split into local components with the element's 3x3 slice of
 * AnalysisModel.T, and each load kind goes to its own FixedEndForce_* routine together with the
 * element's 6x6 dtilde slice. All contributions are summed into one vector, which is written into
 * the element's slice of the returned array. Along the way, y-direction point, trapezoidal and
 * moment loads and the sum of the uniform second components are collected into the element's entry
 * of memberLoads.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO.IsolatedStorage;
 
 
using System.Linq;
using System.Windows.Forms;
using System.Collections.Concurrent;

namespace SAC2
{
    public partial class StructuralAnalysisCore
    {
        /// <summary>
        /// Returns an array shaped [12, 1, nels] that holds one 12-entry vector per element index
        /// 0..nels-1. memberLoads must have at least nels entries, because every index from 0 to
        /// nels-1 is assigned a new record whether or not the element carries any load. The array
        /// is passed by ref, but only its elements are assigned here. The input objects are only
        /// read in this method itself; the per-kind routines it calls receive them as arguments.
        /// </summary>
        public double[,,] FixedEndForces(InputData inputData, AnalysisStaticLoads AnalysisStaticLoads, AnalysisModel AnalysisModel,
           int nels, ref MemberLoads[] memberLoads)
        {
           // New double arrays start at zero, so an element with no load list keeps an all-zero
           // slice; only loaded elements are written at the end of their branch.
           double[,,] fefg = new double[12, 1, nels];
           for (int ell = 0; ell < nels; ell++)
           {
              // ml is built for every element, loaded or not. An unloaded element ends with empty
              // Point, Trapezoidal and Moment arrays, Uniform 0 and Type {0, 0, 0}.
              MemberLoads ml = new MemberLoads();
              // j, k and l count the rows written to momentLoad, pointMemberLoad and
              // trapezoidalMemberLoad. They restart at zero for each element and later fix the row
              // counts of the trimmed arrays stored in ml.
              int j = 0;
              int k = 0;
              int l = 0;
              // Each scratch buffer has room for 200 rows. If one element collects more point,
              // trapezoidal or moment records than that, the next write indexes past the array and
              // throws IndexOutOfRangeException.
              double[,] pointMemberLoad = new double[200, 2];
              // Sums the second local component of every uniform load on the element: the local
              // column 1 value, or entry 1 of the rotated global or projected vector. The total
              // becomes ml.Uniform.
              double uniformLeanLoad_StableInclTemp = 0;
              double[,] trapezoidalMemberLoad = new double[200, 4];
              double[,] momentLoad = new double[200, 2];
              // Flags set to 1 when a record is added: entry 0 for point rows, entry 1 for
              // trapezoidal rows, entry 2 for moment rows. The array is also passed by ref to
              // FixedEndForce_SelfWeight together with the trapezoidal buffer.
              int[] memberLoadType = new int[3];
              // Element length. Many load-list entries below are multiplied by it, and point and
              // moment branches also take the complement, length minus that product.
              double length = AnalysisModel.Length[ell];
 
              // If element has load (=-1)
              int loadlistNumber = AnalysisStaticLoads.Pointer[ell, 2];
              // Running sum of all fixed-end force contributions for this element. After each
              // routine call, VectorAdd combines it with the new 12-entry result and the sum
              // replaces it, so the order of the groups does not change the total.
              double[] fefTemp = new double[12];
              // When the element's pointer is -1, every branch is skipped: fefg keeps its zero
              // slice and only the empty MemberLoads record is stored.
              if (loadlistNumber != -1)
              {
                 double[,] dTilde = new double[6, 6];
                 // dTilde is the element's 6x6 slice of AnalysisModel.dtilde, handed unchanged to
                 // every fixed-end force routine. The newly allocated array is simply replaced by
                 // what Slice returns.
                 dTilde = Slice(AnalysisModel.dtilde, 6, 6, ell);
                 double[,] lamda = new double[3, 3];
                 // lamda is the element's 3x3 slice of AnalysisModel.T. mvMultiply uses it on
                 // global uniform vectors. In the trapezoid, point and moment loops, column o
                 // multiplies a value given along global direction o to give its three local
                 // components.
                 lamda = Slice(AnalysisModel.T, 3, 3, ell);
 
                 // Get load list that pertains to current element
                 int loadlistMemberTemp = AnalysisStaticLoads.mem.Pointer[loadlistNumber, 0];
                 // The four columns of mem.Pointer split the element's load list into local,
                 // global, projected and other groups. Each value is either an index into that
                 // group's own pointer table or -1. The groups are handled one after another, and
                 // all of them add into the same fefTemp and the same record buffers.
                 int loadlistMemberGlobal = AnalysisStaticLoads.mem.Pointer[loadlistNumber, 1];
                 int loadlistMemberProjected = AnalysisStaticLoads.mem.Pointer[loadlistNumber, 2];
                 int loadlistMemberTypeLocalGlobal = AnalysisStaticLoads.mem.Pointer[loadlistNumber, 3];
 
                 // If there is at least one "local" load on current element
                 if (loadlistMemberTemp != -1)
                 {
                    // Each column of mem.local.Pointer selects one load kind in this order:
                    // uniform, trapezoidal, point, moment. A -1 skips that kind. Local loads are
                    // already in element axes, so nothing in this group is rotated.
                    int uniformPointer = AnalysisStaticLoads.mem.local.Pointer[loadlistMemberTemp, 0];
                    int trapezoidalPointer = AnalysisStaticLoads.mem.local.Pointer[loadlistMemberTemp, 1];
                    int pointloadPointer = AnalysisStaticLoads.mem.local.Pointer[loadlistMemberTemp, 2];
                    int momentPointer = AnalysisStaticLoads.mem.local.Pointer[loadlistMemberTemp, 3];
 
                    // Uniform Member Load
                    // If there is at least one "uniform" load acting on current element
                    if (uniformPointer != -1)
                    {
                       // One row of mem.local.Uniform describes the uniform load. Its three
                       // columns go to FixedEndForce_UniformLoad as they are, without rotation.
                       double UYElement = AnalysisStaticLoads.mem.local.Uniform[uniformPointer, 0];
                       double UZElement = AnalysisStaticLoads.mem.local.Uniform[uniformPointer, 1];
                       double TElement = AnalysisStaticLoads.mem.local.Uniform[uniformPointer, 2];
                       double[] fefTempUniform = new double[12];
                       fefTempUniform = FixedEndForce_UniformLoad(UYElement, UZElement, TElement, length, dTilde, inputData, ell);
                       fefTemp = VectorAdd(fefTemp, fefTempUniform, 12);
                       // Only column 1 feeds the lean-load sum. For example, 2.0 here and -0.5
                       // from a rotated global uniform load leave ml.Uniform at 1.5.
                       uniformLeanLoad_StableInclTemp = uniformLeanLoad_StableInclTemp + UZElement;
                    }

                    // Trapezoidal Member Load
                    // If there is at least one "trapezoidal" load acting on current element
                    if (trapezoidalPointer != -1)
                    {
                       // Force in local x direction
                       int trapezoidalPointer_X = AnalysisStaticLoads.mem.local.Trapezoidal.Pointer[trapezoidalPointer, 0];
                       // Force in local y direction
                       int trapezoidalPointer_Y = AnalysisStaticLoads.mem.local.Trapezoidal.Pointer[trapezoidalPointer, 1];
                       // Force in local z direction
                       int trapezoidalPointer_Z = AnalysisStaticLoads.mem.local.Trapezoidal.Pointer[trapezoidalPointer, 2];
                       // Trapezoidal load in local x
                       if (trapezoidalPointer_X != -1)
                       {
                          // Trapezoidal lists are flat, with four values per load. Integer
                          // division by 4 drops an incomplete trailing group. Entries 0 and 2 of a
                          // group are multiplied by length, and entries 1 and 3 form the pair. For
                          // example, length 10 and the group {0.2, 5, 0.8, 9} give 2 and 8 with
                          // the pair {5, 9}.
                          for (int n = 0; n < (Enumerable.Count(AnalysisStaticLoads.mem.local.Trapezoidal.X[trapezoidalPointer_X]) / 4); n++)
                          {
                             double axialLoadX1 = Enumerable.ElementAt(AnalysisStaticLoads.mem.local.Trapezoidal.X[trapezoidalPointer_X], n * 4) * length;
                             double axialLoadX2 = Enumerable.ElementAt(AnalysisStaticLoads.mem.local.Trapezoidal.X[trapezoidalPointer_X], 2 + n * 4) * length;
                             double[] axialLoadLocationsX = new double[2] {Enumerable.ElementAt(AnalysisStaticLoads.mem.local.Trapezoidal.X[trapezoidalPointer_X], 1 + n * 4),
                                                                           Enumerable.ElementAt(AnalysisStaticLoads.mem.local.Trapezoidal.X[trapezoidalPointer_X], 3 + n * 4) };

                             double[] fefTempTrap = new double[12];
                             // Each group makes its own call, so several trapezoids on one element
                             // accumulate in fefTemp one after another.
                             fefTempTrap = FixedEndForce_TrapezoidalLoad_x(axialLoadX1, axialLoadX2, axialLoadLocationsX, dTilde, inputData, length, ell);
                             fefTemp = VectorAdd(fefTemp, fefTempTrap, 12);
                          }
                       }
                       // Trapezoidal load in local y
                       if (trapezoidalPointer_Y != -1)
                       {
                          for (int n = 0; n < (Enumerable.Count(AnalysisStaticLoads.mem.local.Trapezoidal.Y[trapezoidalPointer_Y]) / 4); n++)
                          {
                             double transLoadY1 = Enumerable.ElementAt(AnalysisStaticLoads.mem.local.Trapezoidal.Y[trapezoidalPointer_Y], n * 4) * length;
                             double transLoadY2 = Enumerable.ElementAt(AnalysisStaticLoads.mem.local.Trapezoidal.Y[trapezoidalPointer_Y], 2 + n * 4)  * length;
                             double[] transLoadLocationsY = new double[2] { Enumerable.ElementAt(AnalysisStaticLoads.mem.local.Trapezoidal.Y[trapezoidalPointer_Y], 1 + n * 4),
                                                     Enumerable.ElementAt(AnalysisStaticLoads.mem.local.Trapezoidal.Y[trapezoidalPointer_Y], 3 + n * 4) };
                             double[] fefTempTrap = new double[12];
                             // Same four-value grouping as the x list, but sent to the y routine.
                             fefTempTrap = FixedEndForce_TrapezoidalLoad_y(transLoadY1, transLoadY2, transLoadLocationsY, dTilde, inputData, length, ell);
                             fefTemp = VectorAdd(fefTemp, fefTempTrap, 12);
 
                             // Only y trapezoids are recorded, as rows [entry 1, entry 0 times
                             // length, entry 3, entry 2 times length]. The example group above
                             // becomes {5, 2, 9, 8}. Local x and z trapezoids change only fefTemp.
                             trapezoidalMemberLoad[l, 0] = transLoadLocationsY[0];
                             trapezoidalMemberLoad[l, 1] = transLoadY1;
                             trapezoidalMemberLoad[l, 2] = transLoadLocationsY[1];
                             trapezoidalMemberLoad[l, 3] = transLoadY2;
                             l = l + 1;
                             // Setting the flag on every row is harmless; memberLoadType[1] just
                             // has to end as 1 once any trapezoid row exists.
                             memberLoadType[1] = 1;
                          }
                       }
                       // Trapezoidal load in local z
                       if (trapezoidalPointer_Z != -1)
                       {
                          for (int n = 0; n < (Enumerable.Count(AnalysisStaticLoads.mem.local.Trapezoidal.Z[trapezoidalPointer_Z]) / 4); n++)
                          {
                             double transLoadZ1 = Enumerable.ElementAt(AnalysisStaticLoads.mem.local.Trapezoidal.Z[trapezoidalPointer_Z], n * 4) * length;
                             double transLoadZ2 = Enumerable.ElementAt(AnalysisStaticLoads.mem.local.Trapezoidal.Z[trapezoidalPointer_Z], 2 + n * 4) * length;
                             double[] transLoadLocationsZ = new double[2] { Enumerable.ElementAt(AnalysisStaticLoads.mem.local.Trapezoidal.Z[trapezoidalPointer_Z], 1 + n  * 4),
                                                       Enumerable.ElementAt(AnalysisStaticLoads.mem.local.Trapezoidal.Z[trapezoidalPointer_Z], 3 + n  * 4) };

                             double[] fefTempTrap = new double[12];
                             // z trapezoids follow the same scaling and grouping, and they are not
                             // recorded in the buffers.
                             fefTempTrap = FixedEndForce_TrapezoidalLoad_z(transLoadZ1, transLoadZ2, transLoadLocationsZ, dTilde, inputData, length, ell);
                             fefTemp = VectorAdd(fefTemp, fefTempTrap, 12);
                          }
                       }
                    }
                    // Point Member Load
                    // If there is at least one "point member" load acting on current element
                    if (pointloadPointer != -1)
                    {
                       // Point member load in local x
                       int pointloadPointer_X = AnalysisStaticLoads.mem.local.Point.Pointer[pointloadPointer, 0];
                       // Point member load in local y
                       int pointloadPointer_Y = AnalysisStaticLoads.mem.local.Point.Pointer[pointloadPointer, 1];
                       // Point member load in local z
                       int pointloadPointer_Z = AnalysisStaticLoads.mem.local.Point.Pointer[pointloadPointer, 2];

                       // If there is at least one point load load in local x acting on current element
                       if (pointloadPointer_X != -1)
                       {
                          // Point lists come in pairs. Entry 2n+1 goes unchanged into the first
                          // array, entry 2n times length goes into the second, and the third holds
                          // length minus that product. For example, length 4 and the pair {0.25,
                          // 12} give 12, 1.0 and 3.0. An odd trailing entry is dropped by the
                          // integer division.
                          int pointCount = Enumerable.Count(AnalysisStaticLoads.mem.local.Point.X[pointloadPointer_X]) / 2;
                          double[] axialLoadsX = new double[pointCount];
                          double[] axialLoadLocationsX = new double[pointCount];
                          double[] axialLoadc = new double[pointCount];
                          for (int n = 0; n < pointCount; n++)
                          {
                             axialLoadLocationsX[n] = Enumerable.ElementAt(AnalysisStaticLoads.mem.local.Point.X[pointloadPointer_X], n * 2 + 1);
                             axialLoadsX[n] = Enumerable.ElementAt(AnalysisStaticLoads.mem.local.Point.X[pointloadPointer_X], n * 2) * length;
                             axialLoadc[n] = length - axialLoadsX[n];
                          }
                          double[] fefTempPoint = new double[12];
                          // All x points go to the routine in a single call with their count,
                          // unlike trapezoids, which are sent one group at a time.
                          fefTempPoint = FixedEndForce_PointLoad_X(axialLoadLocationsX, axialLoadsX, axialLoadc, length, dTilde, inputData, ell, pointCount);
                          fefTemp = VectorAdd(fefTemp, fefTempPoint, 12);
                       }
                       // If there is at least one point load load in local y acting on current element
                       if (pointloadPointer_Y != -1)
                       {
                          int pointCount = Enumerable.Count(AnalysisStaticLoads.mem.local.Point.Y[pointloadPointer_Y]) / 2;
                          double[] transLoadLocationsY = new double[pointCount];
                          double[] transLoadsY = new double[pointCount];
                          double[] transLoadc = new double[pointCount];
                          for (int n = 0; n < pointCount; n++)
                          {
                             transLoadLocationsY[n] = Enumerable.ElementAt(AnalysisStaticLoads.mem.local.Point.Y[pointloadPointer_Y], n * 2 + 1);
                             transLoadsY[n] = Enumerable.ElementAt(AnalysisStaticLoads.mem.local.Point.Y[pointloadPointer_Y], n * 2) * length;
                             transLoadc[n] = length - transLoadsY[n];
                             // y points are also stored as rows [entry 2n+1, entry 2n times
                             // length], and each one sets memberLoadType[0].
                             pointMemberLoad[k, 0] = transLoadLocationsY[n];
                             pointMemberLoad[k, 1] = transLoadsY[n];
                             k = k + 1;
                             memberLoadType[0] = 1;
                          }
                          double[] fefTempPoint = new double[12];
                          fefTempPoint = FixedEndForce_PointLoad_Y(transLoadLocationsY, transLoadsY, transLoadc, length, dTilde, inputData, ell, pointCount);
                          fefTemp = VectorAdd(fefTemp, fefTempPoint, 12);
                       }
                       // If there is at least one point load load in local z acting on current element
                       if (pointloadPointer_Z != -1)
                       {
                          // Same pairing as the x and y lists, with the arrays sized by the z
                          // list's pair count.
                          int pointCount = Enumerable.Count(AnalysisStaticLoads.mem.local.Point.Z[pointloadPointer_Z]) / 2;
                          double[] transLoadLocationsZ = new double[pointCount];
                          double[] transLoadsZ = new double[pointCount];
                          double[] transLoadc = new double[pointCount];
                          for (int n = 0; n < pointCount; n++)
                          {
                             transLoadLocationsZ[n] = Enumerable.ElementAt(AnalysisStaticLoads.mem.local.Point.Z[pointloadPointer_Z], n * 2 + 1);
                             transLoadsZ[n] = Enumerable.ElementAt(AnalysisStaticLoads.mem.local.Point.Z[pointloadPointer_Z], n * 2) * length;
                             transLoadc[n] = length - transLoadsZ[n];
                          }
                          double[] fefTempPoint = new double[12];
                          fefTempPoint = FixedEndForce_PointLoad_Z(transLoadLocationsZ, transLoadsZ, transLoadc, length, dTilde, inputData, ell, pointCount);
                          fefTemp = VectorAdd(fefTemp, fefTempPoint, 12);
                       }
                    }
                    // Member Loads Due to Applied Moments
                    // If there is at least one "moment" load acting on current element
                    if (momentPointer != -1)
                    {
                       // Moment in local x
                       int momentpointer_X = AnalysisStaticLoads.mem.local.Moment.Pointer[momentPointer, 0];
                       // Moment in local y
                       int momentpointer_Y = AnalysisStaticLoads.mem.local.Moment.Pointer[momentPointer, 1];
                       // Moment in local z
                       int momentpointer_Z = AnalysisStaticLoads.mem.local.Moment.Pointer[momentPointer, 2];
                       // Moment in local x
                       if (momentpointer_X != -1)
                       {
                          // Moment lists also come in pairs. Entry 2n+1 is kept, and the second
                          // array holds length minus entry 2n times length. For example, length 6
                          // and the pair {0.5, 20} give 20 and 3. The scaled product itself is not
                          // passed to the routine.
                          int momentCount = Enumerable.Count(AnalysisStaticLoads.mem.local.Moment.X[momentpointer_X]) / 2;
                          double[] momentLocationsX = new double[momentCount];
                          double[] momentsLocationsX_c = new double[momentCount];
                          for (int n = 0; n < momentCount; n++)
                          {
                             momentLocationsX[n] = Enumerable.ElementAt(AnalysisStaticLoads.mem.local.Moment.X[momentpointer_X], n * 2 + 1);
                             momentsLocationsX_c[n] = length - Enumerable.ElementAt(AnalysisStaticLoads.mem.local.Moment.X[momentpointer_X], n * 2) * length;
                          }
                          double[] fefTempMoment = new double[12];
                          // The count is passed so the routine reads only momentCount entries of
                          // each array.
                          fefTempMoment = FixedEndForce_AppliedMoments_X(momentLocationsX, momentsLocationsX_c, length, dTilde, inputData, ell, momentCount);
                          fefTemp = VectorAdd(fefTemp, fefTempMoment, 12);
                       }
                       // Moment in local y
                       if (momentpointer_Y != -1)
                       {
                          int momentCount = Enumerable.Count(AnalysisStaticLoads.mem.local.Moment.Y[momentpointer_Y]) / 2;
                          double[] momentLocationsY = new double[momentCount];
                          double[] momentsLocationsY_c = new double[momentCount];
                          for (int n = 0; n < momentCount; n++)
                          {
                             momentLocationsY[n] = Enumerable.ElementAt(AnalysisStaticLoads.mem.local.Moment.Y[momentpointer_Y], n * 2 + 1);
                             momentsLocationsY_c[n] = length - Enumerable.ElementAt(AnalysisStaticLoads.mem.local.Moment.Y[momentpointer_Y], n * 2) * length;
                             // Local y moment rows store [entry 2n+1, entry 2n times length]: the
                             // scaled value, not the complement that went to the routine.
                             momentLoad[j, 0] = momentLocationsY[n];
                             momentLoad[j, 1] = Enumerable.ElementAt(AnalysisStaticLoads.mem.local.Moment.Y[momentpointer_Y], n * 2) * length;
                             j = j + 1;
                             memberLoadType[2] = 1;
                          }
                          double[] fefTempMoment = new double[12];
                          fefTempMoment = FixedEndForce_AppliedMoments_Y(momentLocationsY, momentsLocationsY_c, length, dTilde, inputData, ell, momentCount);
                          fefTemp = VectorAdd(fefTemp, fefTempMoment, 12);
                       }
                       // Moment in local z
                       if (momentpointer_Z != -1)
                       {
                          int momentCount = Enumerable.Count(AnalysisStaticLoads.mem.local.Moment.Z[momentpointer_Z]) / 2;
                          double[] momentLocationsZ = new double[momentCount];
                          double[] momentsLocationsZ_c = new double[momentCount];
                          for (int n = 0; n < momentCount; n++)
                          {
                             momentLocationsZ[n] = Enumerable.ElementAt(AnalysisStaticLoads.mem.local.Moment.Z[momentpointer_Z], n * 2 + 1);
                             momentsLocationsZ_c[n] = length - Enumerable.ElementAt(AnalysisStaticLoads.mem.local.Moment.Z[momentpointer_Z], n * 2) * length;

                          }
                          double[] fefTempMoment = new double[12];
                          fefTempMoment = FixedEndForce_AppliedMoments_Z(momentLocationsZ, momentsLocationsZ_c, length, dTilde, inputData, ell, momentCount);
                          fefTemp = VectorAdd(fefTemp, fefTempMoment, 12);
                       }
                    }
                 }

                 //Global Load
                 if (loadlistMemberGlobal != -1)
                 {
                    // mem.global.Pointer uses the same four columns as the local table: uniform,
                    // trapezoidal, point, moment.
                    int uniformPointer = AnalysisStaticLoads.mem.global.Pointer[loadlistMemberGlobal, 0];
                    int trapezoidalPointer = AnalysisStaticLoads.mem.global.Pointer[loadlistMemberGlobal, 1];
                    int pointloadPointer = AnalysisStaticLoads.mem.global.Pointer[loadlistMemberGlobal, 2];
                    int momentPointer = AnalysisStaticLoads.mem.global.Pointer[loadlistMemberGlobal, 3];
                    // Uniform
                    // If there is at least one "uniform" load acting on current element
                    if (uniformPointer != -1)
                    {
                       double UX = AnalysisStaticLoads.mem.global.Uniform[uniformPointer, 0];
                       double UY = AnalysisStaticLoads.mem.global.Uniform[uniformPointer, 1];
                       double T = AnalysisStaticLoads.mem.global.Uniform[uniformPointer, 2];
                       // The three global columns are gathered into one vector so they can be
                       // rotated together into local components before FixedEndForce_UniformLoad
                       // receives them.
                       double[] UVector = new double[3] { UX, UY, T };
                       double[] UTempGlobal = new double[3];
                       // Transform global load to local coordinates
                       UTempGlobal = mvMultiply(lamda, UVector);

                       // Compute member loads
                       double[] fefTempUniformGlobal = new double[12];
                       fefTempUniformGlobal = FixedEndForce_UniformLoad(UTempGlobal[0], UTempGlobal[1], UTempGlobal[2], length, dTilde, inputData, ell);
                       fefTemp = VectorAdd(fefTemp, fefTempUniformGlobal, 12);
                       // Only the rotated second local component joins the lean-load sum, just as
                       // column 1 does for local uniform loads.
                       uniformLeanLoad_StableInclTemp = uniformLeanLoad_StableInclTemp + UTempGlobal[1];
                    }
                    // Trapezoidal
                    // If there is at least one "trapezoidal" load acting on current element
                    if (trapezoidalPointer != -1)
                    {
                       // Force in global x direction
                       int trapezoidalPointer_X = AnalysisStaticLoads.mem.global.Trapezoidal.Pointer[trapezoidalPointer, 0];
                       // Force in global y direction
                       int trapezoidalPointer_Y = AnalysisStaticLoads.mem.global.Trapezoidal.Pointer[trapezoidalPointer, 1];
                       // Force in global z direction
                       int trapezoidalPointer_Z = AnalysisStaticLoads.mem.global.Trapezoidal.Pointer[trapezoidalPointer, 2];
                       // Start and end load values and their locations
                       double[] gawl = new double[3];
                       // For each global direction, gawl holds entry 0 times length and
                       // gawlLocation holds entry 2 times length. loadQn holds entries 1 and 3 at
                       // positions 2o and 2o+1. Only the first group of four is read from each
                       // list. Directions whose pointer is -1 stay at zero.
                       double[] gawlLocation = new double[3];
                       double[] loadQn = new double[6];
                       // If there is at least one force in global x direction
                       if (trapezoidalPointer_X != -1)
                       {
                          // Start load in Global X direction
                          gawl[0] = Enumerable.ElementAt(AnalysisStaticLoads.mem.global.Trapezoidal.X[trapezoidalPointer_X], 0);
                          // Times length
                          gawl[0] = gawl[0] * length;
                          // Save start location
                          loadQn[0] = Enumerable.ElementAt(AnalysisStaticLoads.mem.global.Trapezoidal.X[trapezoidalPointer_X], 1);
                          // End load
                          gawlLocation[0] = Enumerable.ElementAt(AnalysisStaticLoads.mem.global.Trapezoidal.X[trapezoidalPointer_X], 2);
                          // Times length
                          gawlLocation[0] = gawlLocation[0] * length;
                          // Save end location
                          loadQn[1] = Enumerable.ElementAt(AnalysisStaticLoads.mem.global.Trapezoidal.X[trapezoidalPointer_X], 3);
                       }
                       // If there is at least one force in global y direction
                       if (trapezoidalPointer_Y != -1)
                       {
                          gawl[1] = Enumerable.ElementAt(AnalysisStaticLoads.mem.global.Trapezoidal.Y[trapezoidalPointer_Y], 0);
                          gawl[1] = gawl[1] * length;
                          loadQn[2] = Enumerable.ElementAt(AnalysisStaticLoads.mem.global.Trapezoidal.Y[trapezoidalPointer_Y], 1);
                          gawlLocation[1] = Enumerable.ElementAt(AnalysisStaticLoads.mem.global.Trapezoidal.Y[trapezoidalPointer_Y], 2);
                          gawlLocation[1] = gawlLocation[1] * length;
                          loadQn[3] = Enumerable.ElementAt(AnalysisStaticLoads.mem.global.Trapezoidal.Y[trapezoidalPointer_Y], 3);
                       }
                       // If there is at least one force in global z direction
                       if (trapezoidalPointer_Z != -1)
                       {
                          gawl[2] = Enumerable.ElementAt(AnalysisStaticLoads.mem.global.Trapezoidal.Z[trapezoidalPointer_Z], 0);
                          gawl[2] = gawl[2] * length;
                          loadQn[4] = Enumerable.ElementAt(AnalysisStaticLoads.mem.global.Trapezoidal.Z[trapezoidalPointer_Z], 1);
                          gawlLocation[2] = Enumerable.ElementAt(AnalysisStaticLoads.mem.global.Trapezoidal.Z[trapezoidalPointer_Z], 2);
                          gawlLocation[2] = gawlLocation[2] * length;
                          loadQn[5] = Enumerable.ElementAt(AnalysisStaticLoads.mem.global.Trapezoidal.Z[trapezoidalPointer_Z], 3);
                       }
                       // Compute corresponding local force
                       double[] valueC = new double[3] { loadQn[0], loadQn[2], loadQn[4] };
                       // valueC and valueD gather the entry-1 and entry-3 values by global
                       // direction, so the loop can take the start and end values for direction o
                       // by index.
                       double[] valueD = new double[3] { loadQn[1], loadQn[3], loadQn[5] };
                       // Loop x, y, z
                       for (int o = 0; o < 3; o++)
                       {
                          // Get rotation matrix
                          double[] column = new double[3] { lamda[0, o], lamda[1, o], lamda[2, o] };
                          // svMultiply receives column o of lamda and the direction's value, and
                          // its result gives the three local components at the start (cLocal) and
                          // at the end (dLocal).
                          double[] cLocal = new double[3];
                          // Get force in the local coordinarte
                          cLocal = svMultiply(column, valueC[o], 3);
                          double[] dLocal = new double[3];
                          dLocal = svMultiply(column, valueD[o], 3);
                          // If the force in a local direction is not zero, that direction is loaded
                          if (cLocal[0] != 0 || dLocal[0] != 0) { trapezoidalPointer_X = 0; }
                          if (cLocal[1] != 0 || dLocal[1] != 0) { trapezoidalPointer_Y = 0; }
                          if (cLocal[2] != 0 || dLocal[2] != 0) { trapezoidalPointer_Z = 0; }
                          // Axial load in local
                          double[] loadTrapGlobal = new double[6] { cLocal[0], dLocal[0], cLocal[1], dLocal[1], cLocal[2], dLocal[2] };
                          // Start load value
                          double[] axialLoadX1 = new double[3] { gawl[o], gawl[o], gawl[o] };
                          // End load value
                          double[] axialLoadX2 = new double[3] { gawlLocation[o], gawlLocation[o], gawlLocation[o] };
                          // Each marked local direction gets its own call with the same scaled
                          // entries and that direction's pair, and every result is added into
                          // fefTemp.
                          double[] fefTempTrapGlobal = new double[12];
                          // Equivalent nodal load
                          if (trapezoidalPointer_X != -1)
                          {
                             double[] axialLoadLocationsX = new double[2] { loadTrapGlobal[0], loadTrapGlobal[1] };
                             fefTempTrapGlobal = FixedEndForce_TrapezoidalLoad_x(axialLoadX1[0], axialLoadX2[0], axialLoadLocationsX, dTilde, inputData, length, ell);
                             fefTemp = VectorAdd(fefTemp, fefTempTrapGlobal, 12);
                          }
                          if (trapezoidalPointer_Y != -1)
                          {
                             double[] loadLocationsY = new double[2] { loadTrapGlobal[2], loadTrapGlobal[3] };
                             fefTempTrapGlobal = FixedEndForce_TrapezoidalLoad_y(axialLoadX1[1], axialLoadX2[1], loadLocationsY, dTilde, inputData, length, ell);
                             fefTemp = VectorAdd(fefTemp, fefTempTrapGlobal, 12);
                          }
                          if (trapezoidalPointer_Z != -1)
                          {
                             double[] loadLocationsZ = new double[2] { loadTrapGlobal[4], loadTrapGlobal[5] };
                             fefTempTrapGlobal = FixedEndForce_TrapezoidalLoad_z(axialLoadX1[2], axialLoadX2[2], loadLocationsZ, dTilde, inputData, length, ell);
                             fefTemp = VectorAdd(fefTemp, fefTempTrapGlobal, 12);
                          }
                          // Marked local y contributions are recorded like local y trapezoids:
                          // [start component, scaled entry 0, end component, scaled entry 2].
                          // memberLoadType[1] is set to match.
                          if (trapezoidalPointer_Y != -1)
                          {
                             trapezoidalMemberLoad[l, 0] = loadTrapGlobal[2];
                             trapezoidalMemberLoad[l, 1] = axialLoadX1[1];
                             trapezoidalMemberLoad[l, 2] = loadTrapGlobal[3];
                             trapezoidalMemberLoad[l, 3] = axialLoadX2[1];
                             l = l + 1;
                             memberLoadType[1] = 1;
                          }
                       }
                    }
                    // Point
                    // If there is at least one "point member" load acting on current element
                    if (pointloadPointer != -1)
                    {
                       // Point member load in global x
                       int pointloadPointer_X = AnalysisStaticLoads.mem.global.Point.Pointer[pointloadPointer, 0];
                       // Point member load in global y
                       int pointloadPointer_Y = AnalysisStaticLoads.mem.global.Point.Pointer[pointloadPointer, 1];
                       // Point member load in global z
                       int pointloadPointer_Z = AnalysisStaticLoads.mem.global.Point.Pointer[pointloadPointer, 2];
                       // Get load information in global x
                       List<double> x1 = new List<double>();
                       // x1, x2 and x2c collect, for global x, the kept odd entries, the even
                       // entries times length, and their complements, as in the local point
                       // branch. If a direction's pointer is -1, its lists stay empty and its pass
                       // below has arrSize 0.
                       List<double> x2 = new List<double>();
                       List<double> x2c = new List<double>();
                       if (pointloadPointer_X != -1)
                       {
                          int count = Enumerable.Count(AnalysisStaticLoads.mem.global.Point.X[pointloadPointer_X]) / 2;
                          for (int n = 0; n < count; n++)
                          {
                             x1.Add(Enumerable.ElementAt(AnalysisStaticLoads.mem.global.Point.X[pointloadPointer_X], 2 * n + 1));
                             x2.Add(Enumerable.ElementAt(AnalysisStaticLoads.mem.global.Point.X[pointloadPointer_X], 2 * n) * length);
                             x2c.Add(length - x2[n]);
                          }
                       }
                       // Get load information in global y
                       List<double> y1_ = new List<double>();
                       // Same collection for global y.
                       List<double> y2_ = new List<double>();
                       List<double> y2c_ = new List<double>();
                       if (pointloadPointer_Y != -1)
                       {
                          int count = Enumerable.Count(AnalysisStaticLoads.mem.global.Point.Y[pointloadPointer_Y]) / 2;
                          for (int n = 0; n < count; n++)
                          {
                             y1_.Add(Enumerable.ElementAt(AnalysisStaticLoads.mem.global.Point.Y[pointloadPointer_Y], 2 * n + 1));
                             y2_.Add(Enumerable.ElementAt(AnalysisStaticLoads.mem.global.Point.Y[pointloadPointer_Y], 2 * n) * length);
                             y2c_.Add(length - y2_[n]);
                          }
                       }
                       // Get load information in global z
                       List<double> z1_ = new List<double>();
                       // Same collection for global z.
                       List<double> z2_ = new List<double>();
                       List<double> z2c_ = new List<double>();
                       if (pointloadPointer_Z != -1)
                       {
                          int count = Enumerable.Count(AnalysisStaticLoads.mem.global.Point.Z[pointloadPointer_Z]) / 2;
                          for (int n = 0; n < count; n++)
                          {
                             z1_.Add(Enumerable.ElementAt(AnalysisStaticLoads.mem.global.Point.Z[pointloadPointer_Z], 2 * n + 1));
                             z2_.Add(Enumerable.ElementAt(AnalysisStaticLoads.mem.global.Point.Z[pointloadPointer_Z], 2 * n) * length);
                             z2c_.Add(length - z2_[n]);
                          }
                       }
                       // Looping x, y, z
                       for (int o = 0; o < 3; o++)
                       {
                          // Equate brings the lists of global direction o into the working lists,
                          // so one loop body serves all three directions.
                          List<double> x1Cell = new List<double>();
                          List<double> x2Cell = new List<double>();
                          List<double> x2cCell = new List<double>();
                          // Take the loads of the current global direction
                          if (o == 0) { Equate(ref x1Cell, x1); Equate(ref x2Cell, x2); Equate(ref x2cCell, x2c); }
                          else if (o == 1) { Equate(ref x1Cell, y1_); Equate(ref x2Cell, y2_); Equate(ref x2cCell, y2c_); }
                          else { Equate(ref x1Cell, z1_); Equate(ref x2Cell, z2_); Equate(ref x2cCell, z2c_); }
                          // The pointers are reused as counters. Each pass resets them to -1, and
                          // they are raised once for each point with a nonzero component in that
                          // local direction, so a value above -1 means that direction has work.
                          pointloadPointer_X = -1; pointloadPointer_Y = -1; pointloadPointer_Z = -1;
                          int arrSize = Enumerable.Count(x1Cell);
                          // Load information
                          double[,] yz = new double[arrSize, 3];
                          // yz[n, m] is the kept value of point n times lamda[m, o], its component
                          // along local axis m. For example, value 10 with column o equal to (0,
                          // 0.6, 0.8) gives the row (0, 6, 8).
                          for (int n = 0; n < arrSize; n++)
                          {
                             for (int m = 0; m < 3; m++) yz[n, m] = x1Cell[n] * lamda[m, o];
                          }
                          double[] loadList_x1 = new double[arrSize];
                          double[] loadList_y1 = new double[arrSize];
                          double[] loadList_x2c = new double[arrSize];
                          double[] loadList_y2c = new double[arrSize];
                          double[] loadList_z1 = new double[arrSize];
                          double[] loadList_z2c = new double[arrSize];
                          // Positions and complements are copied only for local axes where the
                          // point's component is nonzero, and stay 0 elsewhere, so every array
                          // stays aligned by index with the yz rows. With the row (0, 6, 8), the x
                          // arrays hold 0 for that point while y and z get its position.
                          for (int n = 0; n < arrSize; n++)
                          {
                             if (yz[n, 0] != 0) { loadList_x1[n] = x2Cell[n]; loadList_x2c[n] = x2cCell[n]; }
                             if (yz[n, 1] != 0) { loadList_y1[n] = x2Cell[n]; loadList_y2c[n] = x2cCell[n]; }
                             if (yz[n, 2] != 0) { loadList_z1[n] = x2Cell[n]; loadList_z2c[n] = x2cCell[n]; }
                          }
                          for (int n = 0; n < arrSize; n++)
                          {
                             if (yz[n, 0] != 0) { pointloadPointer_X = pointloadPointer_X + 1; }
                             if (yz[n, 1] != 0) { pointloadPointer_Y = pointloadPointer_Y + 1; }
                             if (yz[n, 2] != 0) { pointloadPointer_Z = pointloadPointer_Z + 1; }
                          }
                          // If there is at least one point load on current element in local x
                          if (pointloadPointer_X > -1)
                          {
                             // ExtractColumn gives column 0 of yz, the local x components. They
                             // take the first argument slot, as the kept values do in the local
                             // branch. arrSize is passed whole, so points with a zero x component
                             // are included with zeros.
                             double[] lloadList_y1 = ExtractColumn(yz, arrSize, 0);
                             double[] fefTempPointGlobal = new double[12];
                             fefTempPointGlobal = FixedEndForce_PointLoad_X(lloadList_y1, loadList_x1, loadList_x2c, length, dTilde, inputData, ell, arrSize);
                             fefTemp = VectorAdd(fefTemp, fefTempPointGlobal, 12);
                          }
                          // If there is at least one point load on current element in local y
                          if (pointloadPointer_Y > -1)
                          {
                             double[] lloadList_y2c = ExtractColumn(yz, arrSize, 1);
                             double[] fefTempPointGlobal = new double[12];
                             // Local y uses column 1 of yz followed by the y positions and
                             // complements, the same argument order as the local y point call.
                             fefTempPointGlobal = FixedEndForce_PointLoad_Y(lloadList_y2c, loadList_y1, loadList_y2c, length, dTilde, inputData, ell, arrSize);
                             fefTemp = VectorAdd(fefTemp, fefTempPointGlobal, 12);
                             // Every point of this global direction is recorded as [local y
                             // component, position]. A point with a zero y component is stored as
                             // a row of zeros.
                             for (int n = 0; n < arrSize; n++)
                             {
                                pointMemberLoad[k, 0] = lloadList_y2c[n];
                                pointMemberLoad[k, 1] = loadList_y1[n];
                                k = k + 1;
                                memberLoadType[0] = 1;
                             }
                          }

                          if (pointloadPointer_Z > -1)
                          {
                             // Column 2 of yz holds the local z components of this direction's
                             // points.
                             double[] lloadList_z1 = ExtractColumn(yz, arrSize, 2);
                             double[] fefTempPointGlobal = new double[12];
                             fefTempPointGlobal = FixedEndForce_PointLoad_Z(lloadList_z1, loadList_z1, loadList_z2c, length, dTilde, inputData, ell, arrSize);
                             fefTemp = VectorAdd(fefTemp, fefTempPointGlobal, 12);
                          }
                       }
                    }
                    // Moment 
                    // If there is at least one moment load on current element
                    if (momentPointer != -1)
                    {
                       // Moment in global x
                       int momentpointer_X = AnalysisStaticLoads.mem.global.Moment.Pointer[momentPointer, 0];
                       // Moment in global y
                       int momentpointer_Y = AnalysisStaticLoads.mem.global.Moment.Pointer[momentPointer, 1];
                       // Moment in global z
                       int momentpointer_Z = AnalysisStaticLoads.mem.global.Moment.Pointer[momentPointer, 2];
                       // Global moments are collected per direction like global point loads: kept
                       // odd entries, even entries times length, and complements. Empty lists give
                       // a pass with arrSize 0.
                       List<double> x1 = new List<double>();
                       List<double> x2 = new List<double>();
                       List<double> x2c = new List<double>();
                       if (momentpointer_X != -1)
                       {
                          int count = Enumerable.Count(AnalysisStaticLoads.mem.global.Moment.X[momentpointer_X]) / 2;
                          for (int n = 0; n < count; n++)
                          {
                             x1.Add(Enumerable.ElementAt(AnalysisStaticLoads.mem.global.Moment.X[momentpointer_X], 2 * n + 1));
                             x2.Add(Enumerable.ElementAt(AnalysisStaticLoads.mem.global.Moment.X[momentpointer_X], 2 * n) * length);
                             x2c.Add(length - x2[n]);
                          }
                       }

                       // Same collection for global y moments.
                       List<double> y1_ = new List<double>();
                       List<double> y2_ = new List<double>();
                       List<double> y2c_ = new List<double>();
                       if (momentpointer_Y != -1)
                       {
                          int count = Enumerable.Count(AnalysisStaticLoads.mem.global.Moment.Y[momentpointer_Y]) / 2;
                          for (int n = 0; n < count; n++)
                          {
                             y1_.Add(Enumerable.ElementAt(AnalysisStaticLoads.mem.global.Moment.Y[momentpointer_Y], 2 * n + 1));
                             y2_.Add(Enumerable.ElementAt(AnalysisStaticLoads.mem.global.Moment.Y[momentpointer_Y], 2 * n) * length);
                             y2c_.Add(length - y2_[n]);
                          }
                       }

                       // Same collection for global z moments.
                       List<double> z1_ = new List<double>();
                       List<double> z2_ = new List<double>();
                       List<double> z2c_ = new List<double>();
                       if (momentpointer_Z != -1)
                       {
                          int count = Enumerable.Count(AnalysisStaticLoads.mem.global.Moment.Z[momentpointer_Z]) / 2;
                          for (int n = 0; n < count; n++)
                          {
                             z1_.Add(Enumerable.ElementAt(AnalysisStaticLoads.mem.global.Moment.Z[momentpointer_Z], 2 * n + 1));
                             z2_.Add(Enumerable.ElementAt(AnalysisStaticLoads.mem.global.Moment.Z[momentpointer_Z], 2 * n) * length);
                             z2c_.Add(length - z2_[n]);
                          }
                       }
                       // Loop x, y, z
                       for (int o = 0; o < 3; o++)
                       {
                          List<double> x1Cell = new List<double>();
                          List<double> x2Cell = new List<double>();
                          List<double> x2cCell = new List<double>();
                          // Equate selects the moment lists of global direction o for this pass.
                          if (o == 0) { Equate(ref x1Cell, x1); Equate(ref x2Cell, x2); Equate(ref x2cCell, x2c); }
                          else if (o == 1) { Equate(ref x1Cell, y1_); Equate(ref x2Cell, y2_); Equate(ref x2cCell, y2c_); }
                          else { Equate(ref x1Cell, z1_); Equate(ref x2Cell, z2_); Equate(ref x2cCell, z2c_); }
                          // As in the point branch, the pointers restart at -1 and count the
                          // nonzero local components, so a value above -1 means the direction is
                          // loaded.
                          momentpointer_X = -1; momentpointer_Y = -1; momentpointer_Z = -1;
                          int arrSize = Enumerable.Count(x1Cell);
                          // Each moment value is split into local components by column o of lamda,
                          // one row per moment.
                          double[,] yz = new double[arrSize, 3];
                          for (int n = 0; n < arrSize; n++)
                          {
                             for (int m = 0; m < 3; m++) yz[n, m] = x1Cell[n] * lamda[m, o];
                          }
                          double[] loadList_x1 = new double[arrSize];
                          double[] loadList_y1 = new double[arrSize];
                          double[] loadList_y2c = new double[arrSize];
                          double[] loadList_z1 = new double[arrSize];

                          for (int n = 0; n < arrSize; n++)
                          {
                             // For moments, the x and z arrays take the complement, which matches
                             // what the local moment branch passes. For y, both the complement and
                             // the scaled position are kept; the scaled position is used for the
                             // record below.
                             if (yz[n, 0] != 0) { loadList_x1[n] = x2cCell[n]; }
                             if (yz[n, 1] != 0) { loadList_y1[n] = x2cCell[n]; loadList_y2c[n] = x2Cell[n]; }
                             if (yz[n, 2] != 0) { loadList_z1[n] = x2cCell[n]; }
                          }
                          for (int n = 0; n < arrSize; n++)
                          {
                             if (yz[n, 0] != 0) { momentpointer_X = momentpointer_X + 1; }
                             if (yz[n, 1] != 0) { momentpointer_Y = momentpointer_Y + 1; }
                             if (yz[n, 2] != 0) { momentpointer_Z = momentpointer_Z + 1; }
                          }
                          // If there is at least one moment load in local x
                          if (momentpointer_X > -1)
                          {
                             // Local x moments are sent with column 0 of yz and the complements,
                             // for all arrSize entries.
                             double[] lloadList_y1 = ExtractColumn(yz, arrSize, 0);
                             double[] fefTempMomentGlobal = new double[12];
                             fefTempMomentGlobal = FixedEndForce_AppliedMoments_X(lloadList_y1, loadList_x1, length, dTilde, inputData, ell, arrSize);
                             fefTemp = VectorAdd(fefTemp, fefTempMomentGlobal, 12);
                          }
                          // If there is at least one moment load in local y
                          if (momentpointer_Y > -1)
                          {
                             double[] lloadList_y1 = ExtractColumn(yz, arrSize, 1);
                             double[] fefTempMomentGlobal = new double[12];
                             fefTempMomentGlobal = FixedEndForce_AppliedMoments_Y(lloadList_y1, loadList_y1, length, dTilde, inputData, ell, arrSize);
                             fefTemp = VectorAdd(fefTemp, fefTempMomentGlobal, 12);
                             // Each moment of the direction is recorded as [local y component,
                             // scaled position], the same layout as local y moment rows. Moments
                             // whose y component is zero give zero rows.
                             for (int n = 0; n < arrSize; n++)
                             {
                                momentLoad[j, 0] = lloadList_y1[n];
                                momentLoad[j, 1] = loadList_y2c[n];
                                j = j + 1;
                                memberLoadType[2] = 1;
                             }
                          }
                          // If there is at least one moment in local z
                          if (momentpointer_Z > -1)
                          {
                             double[] lloadList_y1 = ExtractColumn(yz, arrSize, 2);
                             double[] fefTempMomentGlobal = new double[12];
                             // Local z moments are sent with column 2 of yz and the complements.
                             fefTempMomentGlobal = FixedEndForce_AppliedMoments_Z(lloadList_y1, loadList_z1, length, dTilde, inputData, ell, arrSize);
                             fefTemp = VectorAdd(fefTemp, fefTempMomentGlobal, 12);
                          }
                       }
                    }
                 }
                 // Projected loads
                 if (loadlistMemberProjected != -1)
                 {
                    // Projected loads have only uniform and trapezoidal kinds, read from the first
                    // two columns of mem.projected.Pointer.
                    int uniformPointer = AnalysisStaticLoads.mem.projected.Pointer[loadlistMemberProjected, 0];
                    int trapezoidalPointer = AnalysisStaticLoads.mem.projected.Pointer[loadlistMemberProjected, 1];
                    // Get normal
                    double[] N = new double[3];
                    // N is column 0 of the element's DS slice. Each global component of a
                    // projected load is multiplied by the matching entry of N before rotation.
                    for (int i3 = 0; i3 < 3; i3++) N[i3] = AnalysisModel.DS[i3, 0, ell];
                    // Uniform projection load
                    // If there is at least one "uniform" load acting on current element
                    if (uniformPointer != -1)
                    {
                       // Global X
                       double UVectorX = AnalysisStaticLoads.mem.projected.Uniform[uniformPointer, 0];
                       // Global Y
                       double UVectorY = AnalysisStaticLoads.mem.projected.Uniform[uniformPointer, 1];
                       // Global Z
                       double UVectorZ = AnalysisStaticLoads.mem.projected.Uniform[uniformPointer, 2];
                       double[] UVector = new double[3] { UVectorX, UVectorY, UVectorZ };
                       // The product is taken component by component and then rotated. For
                       // example, N = (0, 0.5, 0) and a load of (0, -10, 0) give (0, -5, 0) before
                       // lamda turns it into local components.
                       UVector[0] = UVector[0] * N[0];
                       UVector[1] = UVector[1] * N[1];
                       UVector[2] = UVector[2] * N[2];
                       double[] UTempGlobal = new double[3];
                       UTempGlobal = mvMultiply(lamda, UVector);
                       double[] fefTempUniformGlobal = new double[12];
                       fefTempUniformGlobal = FixedEndForce_UniformLoad(UTempGlobal[0], UTempGlobal[1], UTempGlobal[2], length, dTilde, inputData, ell);
                       fefTemp = VectorAdd(fefTemp, fefTempUniformGlobal, 12);
                       // The rotated second component joins the lean-load sum, as for global
                       // uniform loads.
                       uniformLeanLoad_StableInclTemp = uniformLeanLoad_StableInclTemp + UTempGlobal[1];
                    }
                    // Trapezoidal
                    // If there is at least one "trapezoidal" load acting on current element
                    if (trapezoidalPointer != -1)
                    {
                       // Global X
                       int trapezoidalPointer_X = AnalysisStaticLoads.mem.projected.Trapezoidal.Pointer[trapezoidalPointer, 0];
                       // Global Y
                       int trapezoidalPointer_Y = AnalysisStaticLoads.mem.projected.Trapezoidal.Pointer[trapezoidalPointer, 1];
                       // Global Z
                       int trapezoidalPointer_Z = AnalysisStaticLoads.mem.projected.Trapezoidal.Pointer[trapezoidalPointer, 2];
                       // Storage mirrors the global trapezoid branch: entries 0 and 2 times length
                       // per direction, and the entry-1 and entry-3 pairs in loadQn. Only the
                       // first group of four is read per direction.
                       double[] axialTransLoad = new double[3];
                       double[] axialTransLoadq = new double[3];
                       double[] loadQn = new double[6];
                       // Global X
                       if (trapezoidalPointer_X != -1)
                       {
                          // Starting force
                          axialTransLoad[0] = Enumerable.ElementAt(AnalysisStaticLoads.mem.projected.Trapezoidal.X[trapezoidalPointer_X], 0);
                          // Times length
                          axialTransLoad[0] = axialTransLoad[0] * length;
                          // Starting point
                          loadQn[0] = Enumerable.ElementAt(AnalysisStaticLoads.mem.projected.Trapezoidal.X[trapezoidalPointer_X], 1);
                          // Ending force
                          axialTransLoadq[0] = Enumerable.ElementAt(AnalysisStaticLoads.mem.projected.Trapezoidal.X[trapezoidalPointer_X], 2);
                          // Times length
                          axialTransLoadq[0] = axialTransLoadq[0] * length;
                          // Ending point
                          loadQn[1] = Enumerable.ElementAt(AnalysisStaticLoads.mem.projected.Trapezoidal.X[trapezoidalPointer_X], 3);
                       }
                       // Global Y
                       if (trapezoidalPointer_Y != -1)
                       {
                          axialTransLoad[1] = Enumerable.ElementAt(AnalysisStaticLoads.mem.projected.Trapezoidal.Y[trapezoidalPointer_Y], 0);
                          axialTransLoad[1] = axialTransLoad[1] * length;
                          loadQn[2] = Enumerable.ElementAt(AnalysisStaticLoads.mem.projected.Trapezoidal.Y[trapezoidalPointer_Y], 1);
                          axialTransLoadq[1] = Enumerable.ElementAt(AnalysisStaticLoads.mem.projected.Trapezoidal.Y[trapezoidalPointer_Y], 2);
                          axialTransLoadq[1] = axialTransLoadq[1] * length;
                          loadQn[3] = Enumerable.ElementAt(AnalysisStaticLoads.mem.projected.Trapezoidal.Y[trapezoidalPointer_Y], 3);
                       }
                       // Global Z
                       if (trapezoidalPointer_Z != -1)
                       {
                          axialTransLoad[2] = Enumerable.ElementAt(AnalysisStaticLoads.mem.projected.Trapezoidal.Z[trapezoidalPointer_Z], 0);
                          axialTransLoad[2] = axialTransLoad[2] * length;
                          loadQn[4] = Enumerable.ElementAt(AnalysisStaticLoads.mem.projected.Trapezoidal.Z[trapezoidalPointer_Z], 1);
                          axialTransLoadq[2] = Enumerable.ElementAt(AnalysisStaticLoads.mem.projected.Trapezoidal.Z[trapezoidalPointer_Z], 2);
                          axialTransLoadq[2] = axialTransLoadq[2] * length;
                          loadQn[5] = Enumerable.ElementAt(AnalysisStaticLoads.mem.projected.Trapezoidal.Z[trapezoidalPointer_Z], 3);
                       }
                       double[] valueC = new double[3] { loadQn[0], loadQn[2], loadQn[4] };
                       double[] valueD = new double[3] { loadQn[1], loadQn[3], loadQn[5] };
                       // Only the paired values are scaled by N; the length-scaled entries keep
                       // their size.
                       valueC[0] = valueC[0] * N[0]; valueC[1] = valueC[1] * N[1]; valueC[2] = valueC[2] * N[2];
                       valueD[0] = valueD[0] * N[0]; valueD[1] = valueD[1] * N[1]; valueD[2] = valueD[2] * N[2];
                       for (int o = 0; o < 3; o++)
                       {
                          double[] cLocal = new double[3];
                          // Local components are computed inline as column o of lamda times the
                          // N-scaled value. For example, value 4 with column (0, 0.6, 0.8) gives
                          // (0, 2.4, 3.2).
                          for (int m = 0; m < 3; m++) cLocal[m] = lamda[m, o] * valueC[o];
                          double[] dLocal = new double[3];
                          for (int m = 0; m < 3; m++) dLocal[m] = lamda[m, o] * valueD[o];
                          // Marked directions are set to 1 here rather than 0. Any value other
                          // than -1 enables the calls below.
                          if (cLocal[0] != 0 || dLocal[0] != 0) { trapezoidalPointer_X = 1; }
                          if (cLocal[1] != 0 || dLocal[1] != 0) { trapezoidalPointer_Y = 1; }
                          if (cLocal[2] != 0 || dLocal[2] != 0) { trapezoidalPointer_Z = 1; }
                          double[] loadTrapGlobal = new double[6] { cLocal[0], dLocal[0], cLocal[1], dLocal[1], cLocal[2], dLocal[2] };
                          // The same scaled entries are reused for every marked local direction,
                          // as in the global branch.
                          double[] axialLoadX1 = new double[3] { axialTransLoad[o], axialTransLoad[o], axialTransLoad[o] };
                          double[] axialLoadX2 = new double[3] { axialTransLoadq[o], axialTransLoadq[o], axialTransLoadq[o] };
                          double[] fefTempTrapGlobal = new double[12];
                          // Each marked local direction makes its own trapezoidal call, and every
                          // result adds into fefTemp.
                          if (trapezoidalPointer_X != -1)
                          {
                             double[] axialLoadLocationsX = new double[2] { loadTrapGlobal[0], loadTrapGlobal[1] };
                             fefTempTrapGlobal = FixedEndForce_TrapezoidalLoad_x(axialLoadX1[0], axialLoadX2[0], axialLoadLocationsX, dTilde, inputData, length, ell);
                             fefTemp = VectorAdd(fefTemp, fefTempTrapGlobal, 12);
                          }
                          if (trapezoidalPointer_Y != -1)
                          {
                             double[] loadLocationsY = new double[2] { loadTrapGlobal[2], loadTrapGlobal[3] };
                             fefTempTrapGlobal = FixedEndForce_TrapezoidalLoad_y(axialLoadX1[1], axialLoadX2[1], loadLocationsY, dTilde, inputData, length, ell);
                             fefTemp = VectorAdd(fefTemp, fefTempTrapGlobal, 12);
                          }
                          if (trapezoidalPointer_Z != -1)
                          {
                             double[] loadLocationsZ = new double[2] { loadTrapGlobal[4], loadTrapGlobal[5] };
                             fefTempTrapGlobal = FixedEndForce_TrapezoidalLoad_z(axialLoadX1[2], axialLoadX2[2], loadLocationsZ, dTilde, inputData, length, ell);
                             fefTemp = VectorAdd(fefTemp, fefTempTrapGlobal, 12);
                          }
                          // Marked local y contributions are recorded as [start component, scaled
                          // entry 0, end component, scaled entry 2], and memberLoadType[1] is set.
                          if (trapezoidalPointer_Y != -1)
                          {
                             trapezoidalMemberLoad[l, 0] = loadTrapGlobal[2];
                             trapezoidalMemberLoad[l, 1] = axialLoadX1[1];
                             trapezoidalMemberLoad[l, 2] = loadTrapGlobal[3];
                             trapezoidalMemberLoad[l, 3] = axialLoadX2[1];
                             l = l + 1;
                             memberLoadType[1] = 1;
                          }
                       }
                    }
                 }
                 // Temperature, strain, and self-weight loads
                 if (loadlistMemberTypeLocalGlobal != -1)
                 {
                    // mem.others.Pointer columns select self-weight, temperature and strain. Each
                    // one runs only when its value is not -1.
                    int selfWeightPointer = AnalysisStaticLoads.mem.others.Pointer[loadlistMemberTypeLocalGlobal, 0];
                    int tempPointer = AnalysisStaticLoads.mem.others.Pointer[loadlistMemberTypeLocalGlobal, 1];
                    int strainPointer = AnalysisStaticLoads.mem.others.Pointer[loadlistMemberTypeLocalGlobal, 2];
                    // If self weights are in the others category
                    if (selfWeightPointer != -1)
                    {
                       double[] fefTempSelfWeight = new double[12];
                       // Self-weight also receives lamda, and gets the trapezoidal buffer, the
                       // counter l and the type flags by ref. Whatever rows it writes there
                       // therefore stay in step with l and are kept when the buffer is trimmed
                       // below.
                       fefTempSelfWeight = FixedEndForce_SelfWeight(inputData, ell, length, dTilde, lamda, ref trapezoidalMemberLoad, ref l, ref memberLoadType);
                       fefTemp = VectorAdd(fefTemp, fefTempSelfWeight, 12);
                    }
                    // If temperatures are in the others category
                    if (tempPointer != -1)
                    {
                       double[] fefTempTempWeight = new double[12];
                       // The temperature and strain routines receive the whole mem object plus
                       // their own pointer and read their data from it. The strain routine is
                       // given neither inputData nor the element index.
                       fefTempTempWeight = FixedEndForce_Temperature(AnalysisStaticLoads.mem, tempPointer, dTilde, inputData, length, ell);
                       fefTemp = VectorAdd(fefTemp, fefTempTempWeight, 12);
                    }
                    // If strains are in the others category
                    if (strainPointer != -1)
                    {
                       double[] fefTempStrainWeight = new double[12];
                       fefTempStrainWeight = FixedEndForce_Strain(AnalysisStaticLoads.mem, strainPointer, dTilde, length);
                       fefTemp = VectorAdd(fefTemp, fefTempStrainWeight, 12);
                    }
                 }
                 // The summed vector is written into slice ell of fefg only after every group has
                 // added to it. Elements skipped by the pointer check never reach this call.
                 SliceInsertion(ref fefg, fefTemp, 12, ell);
              }
              // Only the first k rows of the point buffer are copied, so ml.Point has exactly k
              // rows. k is 0 for elements with no y point rows.
              double[,] pointMemberLoadCell = new double[k, 2];
              for (int n = 0; n < k; n++)
              {
                 pointMemberLoadCell[n, 0] = pointMemberLoad[n, 0];
                 pointMemberLoadCell[n, 1] = pointMemberLoad[n, 1];
              }
              ml.Point = pointMemberLoadCell;
              ml.Uniform = uniformLeanLoad_StableInclTemp;
              // l includes any rows added by FixedEndForce_SelfWeight, because that routine
              // received l by ref.
              double[,] trapezoidalMemberLoadCell = new double[l, 4];
              for (int n = 0; n < l; n++)
              {
                 for (int m = 0; m < 4; m++)
                 {
                    trapezoidalMemberLoadCell[n, m] = trapezoidalMemberLoad[n, m];
                 }
              }
              ml.Trapezoidal = trapezoidalMemberLoadCell;
              // ml.Moment gets exactly j rows, one for each local or rotated y moment recorded
              // above.
              double[,] momentLoadCell = new double[j, 2];
              for (int n = 0; n < j; n++)
              {
                 momentLoadCell[n, 0] = momentLoad[n, 0];
                 momentLoadCell[n, 1] = momentLoad[n, 1];
              }
              ml.Moment = momentLoadCell;
              // Type is the flags array itself, which is created fresh for each element, so
              // different elements never share it.
              ml.Type = memberLoadType;
              // Every element gets a new record, so entries left over from an earlier run are
              // overwritten for indices 0 to nels-1.
              memberLoads[ell] = ml;
           }
           // fefg holds one 12-by-1 slice per element in element-index order. Unloaded elements
           // are all zeros.
           return fefg;
        }
        
    }
}
